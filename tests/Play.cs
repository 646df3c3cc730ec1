using System;
using System.Reflection;
using BelroBex;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelroBex.Tests
{
    // The real game, made once under the test's display; each test starts it over from the intro.
    // Frames are stepped through ScreenManager as the game's Update does, with input set on InputManager's fields.
    class TestGame : GameSelnera_Game
    {
        /// <summary>
        /// Draw is protected on Game. This lets AssertPixel draw a frame without running the game
        /// loop.
        /// </summary>
        public void DrawFrame()
        {
            Draw(new GameTime());
        }
    }

    static class Play
    {
        public static TestGame Game;

        public static void Restart()
        {
            // One game serves every test, and tests never run in parallel. So each test must put
            // back any static state it changes.
            if (Game == null)
            {
                Game = new TestGame();
                Game.RunOneFrame();
            }
            InputManager.Clear();
            PaletteManager.SetPalette(1);
            ScreenManager.ScreenList.Clear();
            ScreenManager.LoadContent(Game);
            ScreenManager.Initialize();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                ScreenManager.UpdateScreens();
            }
        }

        public static void StepUntil(Func<bool> done)
        {
            for (int i = 0; i < 3000 && !done(); i++)
            {
                Step();
            }
            Assert.True(done());
        }

        public static bool Shown(GameScreen screen)
        {
            // A screen counts as shown only when it is active and the fader's alpha has reached
            // 255.
            return screen.IsActive && ScreenManager.faderScreen.AlphaValue == 255;
        }

        // A key pressed for one frame, as InputManager.Update sets it, then let go.
        public static void Tap(ref bool key, ref bool hasBeenPressed)
        {
            key = true;
            // Cleared so the game sees a new press on this one frame.
            hasBeenPressed = false;
            Step();
            key = false;
        }

        public static void ToTitle()
        {
            Restart();
            StepUntil(() => Shown(ScreenManager.titleScreen));
        }

        public static void ToPlatformer()
        {
            ToTitle();
            Tap(ref InputManager.Confirm, ref InputManager.Confirm_HasBeenPressed);
            StepUntil(() => Shown(ScreenManager.platformerScreen));
            Step(60);
        }

        public static PlayerObject Luka()
        {
            return (PlayerObject)typeof(PlatformerScreen).GetField("Luka", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ScreenManager.platformerScreen);
        }

        public static Vector4 Shown(string parameter)
        {
            return PaletteManager.PaletteSwap.Parameters[parameter].GetValueVector4();
        }

        // Whether the 160x144 picture's pixel (x, y) is shown on screen in this colour, after the palette.
        public static void AssertPixel(Vector4 color, int x, int y)
        {
            Game.DrawFrame();
            Rectangle window = Globals.RenderWindow;
            Color[] pixel = new Color[1];
            // The picture's pixel is scaled into the render window. With window (160,24,480,432),
            // pixel (30,28) reads back-buffer (160 + 30 * 480 / 160, 24 + 28 * 432 / 144) =
            // (250,108).
            Game.GraphicsDevice.GetBackBufferData(new Rectangle(window.X + x * window.Width / 160, window.Y + y * window.Height / 144, 1, 1), pixel, 0, 1);
            Assert.True(Vector4.Distance(color, pixel[0].ToVector4()) < 0.01f, pixel[0] + " is not " + color);
        }

        public static Rectangle Head
        {
            get { return Luka().Blocks[0].rect; }
        }

        public static void Hold(ref bool key, int frames)
        {
            key = true;
            Step(frames);
            key = false;
        }

        public static void Walk(int toHeadX)
        {
            // Steps one frame at a time so the head can stop exactly on toHeadX. If it is blocked,
            // the loop gives up after 300 frames without asserting, so callers check Head
            // themselves.
            for (int i = 0; i < 300 && Head.X != toHeadX; i++)
            {
                if (Head.X < toHeadX)
                {
                    Hold(ref InputManager.Right, 1);
                }
                else
                {
                    Hold(ref InputManager.Left, 1);
                }
            }
        }

        // Down on shape trigger 5, then the head walks onto the door trigger, and on through the door.
        public static void ThroughTheDoor()
        {
            ToPlatformer();
            Walk(64);
            Tap(ref InputManager.Down, ref InputManager.Down_HasBeenPressed);
            Step(60);
            Walk(184);
            Step(10);
        }
    }
}
