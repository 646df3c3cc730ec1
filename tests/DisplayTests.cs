/*
 * Checks the pause map and the on-screen pad in the shared game through Play. The map test opens
 * the map with Start after the door and samples its top row of cells. The touch test injects
 * touches and steps InputManager with each frame, so the pad's regions act as keys.
 */
using System.Reflection;
using BelroBex;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace BelroBex.Tests
{
    public class DisplayTests
    {
        [Fact]
        public void StartShowsTheVisitedScreensWithLukasMarkedAndPausesPlayUntilPressedAgain()
        {
            Play.ThroughTheDoor();
            Play.Tap(ref InputManager.Start, ref InputManager.Start_HasBeenPressed);

            // Cells sit 14 pixels apart from x 24, so x 30, 44 and 58 fall in cells 0, 1 and 2 of
            // row 0; after the door, cell 1 is the screen Luka is on.
            Play.AssertPixel(new Vector4(0.22f, 0.88f, 0.88f, 1f), 30, 28);
            Play.AssertPixel(new Vector4(0.31f, 0.31f, 0.38f, 1f), 44, 28);
            Play.AssertPixel(new Vector4(0.03f, 0.1f, 0.4f, 1f), 58, 28);
            Play.Hold(ref InputManager.Right, 10);
            // While the map is open, Right leaves the head at 184; once Start closes it, 10 frames
            // at 2 pixels each take it to 204.
            Assert.Equal(184, Play.Head.X);

            Play.Tap(ref InputManager.Start, ref InputManager.Start_HasBeenPressed);
            Play.Hold(ref InputManager.Right, 10);
            Assert.Equal(204, Play.Head.X);
        }

        static void Touch(TouchLocationState state, int x, int y)
        {
            // Touch id 1 on every call, so each press, move and release continues one touch.
            typeof(TouchPanelState).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) })
                .Invoke(TouchPanel.GetState(Play.Game.Window), new object[] { 1, state, new Vector2(x, y) });
        }

        static void Frames(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                // InputManager.Update runs before each step, since Play.Step updates only the
                // screens.
                InputManager.Update();
                Play.Step();
            }
        }

        [Fact]
        public void TouchesInThePadsRegionsActAsTheArrowsConfirmAndStart()
        {
            Play.ToPlatformer();

            // On the 800x480 screen around the centred picture, (200,360) is in the Right region,
            // (760,400) in Confirm and (400,40) in Menu.
            Touch(TouchLocationState.Pressed, 200, 360);
            Frames(10);
            Touch(TouchLocationState.Released, 200, 360);
            Frames(1);
            Assert.Equal(52, Play.Head.X);

            Touch(TouchLocationState.Pressed, 760, 400);
            Frames(8);
            Assert.True(Play.Head.Y < 120 - 24);
            Touch(TouchLocationState.Released, 760, 400);
            Frames(60);

            // Menu acts as Start and opens the map, so the following Right leaves the head at 52.
            Touch(TouchLocationState.Pressed, 400, 40);
            Frames(1);
            Touch(TouchLocationState.Released, 400, 40);
            Touch(TouchLocationState.Pressed, 200, 360);
            Frames(10);
            Touch(TouchLocationState.Released, 200, 360);
            Frames(1);
            Assert.Equal(52, Play.Head.X);
        }
    }
}
