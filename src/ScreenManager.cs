/*
 * Owns the screen instances and the ordered ScreenList, which is updated and drawn each frame.
 * LoadContent creates the screens. Initialize must come after it, because it registers those
 * screens and starts the introduction screen.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BelroBex
{
    public static class ScreenManager
    {
        public static IntroductionScreen introductionScreen;
        public static TitleScreen titleScreen;
        public static PlatformerScreen platformerScreen;
        public static Fader faderScreen;
        public static List<GameScreen> ScreenList = new List<GameScreen>();

        public static void LoadContent(Game game)
        {
            introductionScreen = new IntroductionScreen();
            titleScreen = new TitleScreen();
            platformerScreen = new PlatformerScreen();
            faderScreen = new Fader();
        }

        public static void Initialize()
        {
            ScreenList.Add(introductionScreen);
            ScreenList.Add(titleScreen);
            ScreenList.Add(platformerScreen);
            // The fader is in the list with IsActive set, and UpdateScreens also calls its Update
            // directly after the loop.
            ScreenList.Add(faderScreen);
            faderScreen.IsActive = true;
            introductionScreen.Activate();
        }

        public static void UpdateScreens()
        {
            for (int i = 0; i < ScreenList.Count; i++)
            {
                // Whether a screen updates depends on IsActive, not IsUpdating, so suspended
                // screens still receive Update calls.
                if (ScreenList[i].IsActive==true)
                {
                    ScreenList[i].Update();
                }
            }
            faderScreen.Update();
        }

        public static void DrawScreens()
        {
            for (int i = 0; i < ScreenList.Count; i++)
            {
                // Drawing order is list order; MoveToFront puts a screen last, so it is drawn over
                // the rest.
                if (ScreenList[i].IsDrawing == true)
                {
                    ScreenList[i].Draw();
                }
            }
        }

        public static void ClearScreens()
        {
            for (int i = 0; i < ScreenList.Count; i++)
            {
                // Deactivates every listed screen, the fader included, although UpdateScreens
                // keeps calling the fader directly.
                ScreenList[i].Deactivate();
            }
        }
    }
}
