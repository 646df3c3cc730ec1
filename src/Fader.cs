/*
 * Runs a fade between screens. FadeTo or FadeOut halts the current screen and suspends input.
 * Update, called each frame, then moves AlphaValue by 24 on every eighth call and steps the
 * palette fade in the same direction. When a fade-out started by FadeTo reaches zero, the old
 * screen is deactivated and the target is faded in and activated. The target's updating and the
 * input are released once AlphaValue is back at 255.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BelroBex
{
    public class Fader: GameScreen
    {
        /// <summary>
        /// True while fading out (AlphaValue falling), and false while fading in or idle.
        /// InputManager also reads this flag to block input.
        /// </summary>
        public bool IsFading;
        GameScreen FadingScreen;
        GameScreen ScreenToFadeTo;
        bool fadeTo;
        public Color FaderColor = Color.White;
        public int AlphaValue = 255;

        public Fader()
        {
            ScreenFramesElapsed = 0;
        }

        public void FadeTo(GameScreen CurrentScreen, GameScreen TargetScreen)
        {
            FadeOut(CurrentScreen);
            ScreenToFadeTo = TargetScreen;
            fadeTo = true;
        }

        public void FadeOut(GameScreen CurrentScreen)
        {
            FadingScreen = CurrentScreen;
            CurrentScreen.IsUpdating = false;
            AlphaValue = 255;
            IsFading = true;
            InputManager.inputSuspended = true;
        }

        public void FadeIn(GameScreen CurrentScreen)
        {
            FadingScreen = CurrentScreen;
            AlphaValue = 0;
            IsFading = false;
            InputManager.inputSuspended = true;
        }

        public override void Update()
        {
            if (FadingScreen != null)
            {
                if (AlphaValue <= 0) { AlphaValue = 0; }
                if (AlphaValue >= 255) { AlphaValue = 255; }

                // One step per eight calls. Fading out from 255 takes 11 steps: 255, 231, and so
                // on down to 15, then -9, which is clamped to 0.
                if (ScreenFramesElapsed % 8 == 0)
                {
                    if (IsFading == true)
                    {
                        FadingScreen.IsUpdating = false;
                        AlphaValue -= 24;
                        PaletteManager.Fade(false);
                    }
                    else
                    {
                        AlphaValue += 24;
                        PaletteManager.Fade(true);
                    }

                    if (AlphaValue >= 255)
                    {
                        FadingScreen.IsUpdating = true;
                        InputManager.inputSuspended = false;
                    }
                    else
                    {
                        FadingScreen.IsUpdating = false;
                        InputManager.Clear();
                    }
                }
                if (AlphaValue <= 0) { AlphaValue = 0; }
                if (AlphaValue >= 255) { AlphaValue = 255; }

                // FaderColor's alpha is the inverse of AlphaValue: an AlphaValue of 255 gives A =
                // 0, and an AlphaValue of 0 gives A = 255.
                FaderColor.A = (byte)(255 - AlphaValue);

                if (fadeTo==true && AlphaValue == 0)
                {
                    fadeTo = false;
                    // FadeIn resets AlphaValue to 0 and IsFading to false, so later calls count
                    // back up to 255 for the new screen, 24 per step.
                    FadingScreen.Deactivate();
                    FadeIn(ScreenToFadeTo);
                    ScreenToFadeTo.Activate();
                }
                ScreenFramesElapsed++;
            }
        }
    }
}
