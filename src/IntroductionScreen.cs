/*
 * Shows the opening logo: it fades the screen in, slides the logo up one pixel per frame from y
 * 100 to the top, and plays a sound once it arrives. After 180 counted frames it fades to the
 * title screen. A Session is created here if none exists, and the four directions each select one
 * of four palettes.
 */
using Microsoft.Xna.Framework;

namespace BelroBex
{
    public class IntroductionScreen : GameScreen
    {
        /// <summary>
        /// Frame count at which the title fade begins; it is compared with ScreenFramesElapsed,
        /// which advances only while IsActive holds.
        /// </summary>
        int Timer = 180;
        Rectangle LogoRect = new Rectangle(0, 100, 160, 144);
        bool SoundPlayed;
        
        public override void Update()
        {
            if (ScreenFramesElapsed == 0)
            {
                ScreenManager.faderScreen.FadeIn(this);
            }
            if (ScreenFramesElapsed == 1)
            {
                if (GameData.CurrentSession == null) GameData.CurrentSession = new Session();
            }

            if (IsActive)
            {
                // Starting at 100, the logo reaches 0 after 100 active frames, which leaves 80
                // more frames before the fade at 180.
                if (LogoRect.Y != 0)
                {
                    LogoRect.Y -= 1;
                }
                else if (!SoundPlayed)
                {
                    SoundPlayed = true;
                    AudioManager.PlaySE(0);
                }

                if (ScreenFramesElapsed == Timer)
                {
                    FadeTo(ScreenManager.titleScreen);
                }

                if (InputManager.Up)
                {
                    PaletteManager.SetPalette(0);
                }
                if (InputManager.Left)
                {
                    PaletteManager.SetPalette(1);
                }
                if (InputManager.Right)
                {
                    PaletteManager.SetPalette(2);
                }
                if (InputManager.Down)
                {
                    PaletteManager.SetPalette(3);
                }
                ScreenFramesElapsed++;
            }
        }

        public override void Draw()
        {
            Globals.spriteBatch.Draw(Globals.Logo, LogoRect, Color.White);
        }
    }
}
