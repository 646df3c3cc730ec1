/*
 * Checks the screens from the intro to the platformer: the intro's sound and palette keys, the
 * title menu's palette, scale and quit entries, and the fade through palette shades into the
 * level. Each test restarts the shared game, and the one that changes the scale and Exit sets them
 * back.
 */
using BelroBex;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace BelroBex.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void StartOpensTheIntroInTheCentredPicture()
        {
            Play.Restart();

            Assert.True(ScreenManager.introductionScreen.IsActive);
            Assert.False(ScreenManager.titleScreen.IsActive);
            // 480x432 is the 160x144 picture at scale 3, centred at (160,24).
            Assert.Equal(new Rectangle(160, 24, 480, 432), Globals.RenderWindow);
        }

        [Fact]
        public void IntroPlaysTheSoundWhenTheLogoStopsTakesArrowsForPalettesAndFadesToTheTitle()
        {
            Play.Restart();
            // Clearing the sound instance lets the test see the intro start its sound; none plays
            // in the first 60 frames.
            AudioManager.soundInstance = null;
            Play.Step(60);
            Assert.Null(AudioManager.soundInstance);

            Play.StepUntil(() => AudioManager.soundInstance != null);
            Assert.Equal(SoundState.Playing, AudioManager.soundInstance.State);
            // A sound effect played over the intro's sound leaves it playing.
            AudioManager.PlaySE(14);
            Assert.Equal(SoundState.Playing, AudioManager.soundInstance.State);
            Play.AssertPixel(new Vector4(0.188f, 0.384f, 0.188f, 1f), 64, 70);

            // Down is set without clearing Down_HasBeenPressed, and the intro still steps the
            // palette: colour 1 becomes red, seen at pixel (2,2).
            InputManager.Down = true;
            Play.Step();
            InputManager.Down = false;
            Assert.Equal(new Vector4(1f, 0f, 0f, 1f), Play.Shown("PaletteColor1"));
            Play.AssertPixel(new Vector4(1f, 0f, 0f, 1f), 2, 2);

            Play.StepUntil(() => Play.Shown(ScreenManager.titleScreen));
            Assert.False(ScreenManager.introductionScreen.IsActive);
        }

        [Fact]
        public void TitleMenuStepsPalettesScalesThePictureAndQuits()
        {
            Play.ToTitle();
            Rectangle window = Globals.RenderWindow;

            // Down then Confirm picks the menu's second entry and steps the palette.
            Play.Tap(ref InputManager.Down, ref InputManager.Down_HasBeenPressed);
            Play.Tap(ref InputManager.Confirm, ref InputManager.Confirm_HasBeenPressed);
            Assert.Equal(new Vector4(0.424f, 0.424f, 0.306f, 1f), Play.Shown("PaletteColor4"));
            Play.AssertPixel(new Vector4(0.424f, 0.424f, 0.306f, 1f), 2, 2);

            Play.Tap(ref InputManager.Down, ref InputManager.Down_HasBeenPressed);
            Play.Tap(ref InputManager.Confirm, ref InputManager.Confirm_HasBeenPressed);
            // The next entry sets scale 2: 320x288 centred at (240,96).
            Assert.Equal(new Rectangle(240, 96, 320, 288), Globals.RenderWindow);
            // Scale and window go back to 3 and the saved rectangle, so later tests in the shared
            // game see the 3x picture.
            Globals.ScaleFactor = 3;
            Globals.RenderWindow = window;

            // Select sets Globals.Exit and leaves the title active; Exit is cleared for the tests
            // after.
            Play.Tap(ref InputManager.Select, ref InputManager.Select_HasBeenPressed);
            Assert.True(Globals.Exit);
            Globals.Exit = false;
            Assert.True(ScreenManager.titleScreen.IsActive);
        }

        [Fact]
        public void StartOnTheTitleFadesThroughThePalettesShadesIntoThePlatformer()
        {
            Play.ToTitle();
            Play.Tap(ref InputManager.Confirm, ref InputManager.Confirm_HasBeenPressed);

            // During the fade all four colours pass through one shade, seen when colour 4 equals
            // colour 1.
            Play.StepUntil(() => Play.Shown("PaletteColor4") == Play.Shown("PaletteColor1"));
            Assert.Equal(new Vector4(0.608f, 0.737f, 0.059f, 1f), Play.Shown("PaletteColor4"));
            Play.StepUntil(() => Play.Shown(ScreenManager.platformerScreen));
            Assert.Equal(new Vector4(0.059f, 0.22f, 0.059f, 1f), Play.Shown("PaletteColor4"));
            Assert.False(ScreenManager.titleScreen.IsActive);

            // FadeOut on the platformer brings AlphaValue to 0 within 100 frames.
            ScreenManager.faderScreen.FadeOut(ScreenManager.platformerScreen);
            Play.Step(100);
            Assert.Equal(0, ScreenManager.faderScreen.AlphaValue);
        }
    }
}
