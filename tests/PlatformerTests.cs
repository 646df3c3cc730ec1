/*
 * Drives Luka through the level with InputManager's fields set by Play, checking walking, jumping,
 * shape changes, the door and its trigger, and the second screen's continue point, collectibles,
 * spike and abilities. The JumpPast helper writes a solid tile into the map's private layer list
 * by reflection and always clears it afterwards.
 */
using System.Linq;
using System.Reflection;
using BelroBex;
using Microsoft.Xna.Framework;
using Xunit;

namespace BelroBex.Tests
{
    // The level (src/Content/Map/GameMap.txt): continue points at tiles (4,15) and (22,15), shape triggers 5 and 0
    // at (7,15) and (10,15), door trigger 0 at (14,14), door 0 down column 19, collectibles at (25,15), (27,15)
    // and (29,15), a spike at (33,15), and palette trigger 4 on the second screen.
    public class PlatformerTests
    {
        static PlatformerScreen Level
        {
            get { return ScreenManager.platformerScreen; }
        }

        [Fact]
        public void LoadMakesTheObjectsAndFormsLukaUpAtTheFirstContinuePoint()
        {
            Play.ToPlatformer();

            Assert.Equal(15, Level.doorBlocks.Count);
            Assert.Single(Level.triggerBlocks);
            Assert.Equal(2, Level.shapeTriggers.Count);
            Assert.Equal(new[] { 0, 1, 2 }, Level.collectibles.Select(c => c.Number));
            Assert.Single(Level.spikeBlocks);
            Assert.Equal(2, Level.continuePoints.Count);
            // Continue point (4,15) is pixel (32,120): the head stands there, one block to its
            // left and two above that.
            Assert.Equal(new[] { new Point(32, 120), new Point(24, 120), new Point(24, 112), new Point(24, 104) },
                Play.Luka().Blocks.Select(b => b.rect.Location));
            Assert.Equal(Vector2.Zero, Globals.Camera);
        }

        [Fact]
        public void ArrowsWalkZJumpsAndWallsAndTheShutDoorStopLuka()
        {
            Play.ToPlatformer();

            Play.Hold(ref InputManager.Right, 10);
            // The head starts at 32 and walking moves it 2 pixels a frame: 10 frames give 52.
            Assert.Equal(52, Play.Head.X);

            // The tap gives Confirm a fresh press; holding it 8 more frames lifts the head more
            // than 24 pixels.
            Play.Tap(ref InputManager.Confirm, ref InputManager.Confirm_HasBeenPressed);
            Play.Hold(ref InputManager.Confirm, 8);
            Assert.True(Play.Head.Y < 120 - 24);
            Play.Step(40);
            Assert.Equal(120, Play.Head.Y);

            Play.Hold(ref InputManager.Left, 40);
            // A wall stops the head at 16.
            Assert.Equal(16, Play.Head.X);

            Play.Hold(ref InputManager.Right, 100);
            // Door 0 in column 19 starts at x 152, so the head stops at 144 with the door still
            // shut and Triggers[0] still set.
            Assert.Equal(144, Play.Head.X);
            Assert.True(GameData.CurrentSession.Triggers[0]);
        }

        [Fact]
        public void DownOnAShapeTriggerChangesTheShapeAndItsDoorTriggerOpensTheDoor()
        {
            Play.ToPlatformer();
            Play.Walk(64);
            // The head at 64 is over shape trigger 5 at tile (7,15); the 60 frames let the change
            // finish into a 2x2 square.
            Play.Tap(ref InputManager.Down, ref InputManager.Down_HasBeenPressed);
            Play.Step(60);

            PlayerBlock[] blocks = Play.Luka().Blocks.ToArray();
            Assert.Equal(new[] { new Point(64, 112), new Point(56, 112), new Point(64, 120), new Point(56, 120) },
                blocks.Select(b => b.rect.Location));

            // With the head at (112,112) on door trigger 0 at tile (14,14), the trigger clears and
            // the door hides.
            Play.Walk(112);
            Assert.False(GameData.CurrentSession.Triggers[0]);
            Assert.False(Level.doorBlocks[0].Visible());
            // Passing x 160 enters screen 1, and the camera moves a whole 160-pixel screen.
            Play.Walk(184);
            Assert.Equal(1, Level.PlayerScreenX());
            Assert.Equal(160, Globals.Camera.X);
        }

        // Jumping with an arrow held, past a solid tile put for the jump into the level's solid layer.
        static void JumpPast(Point tile, ref bool arrow)
        {
            xTile.Layers.Layer solid = ((xTile.Map)typeof(PlatformerScreen).GetField("map", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Level)).Layers[1];
            Rectangle rect = new Rectangle(tile.X * 8, tile.Y * 8, 8, 8);
            solid.Tiles[tile.X, tile.Y] = solid.Tiles[0, 0];
            try
            {
                Play.Tap(ref InputManager.Confirm, ref InputManager.Confirm_HasBeenPressed);
                InputManager.Confirm = true;
                arrow = true;
                for (int i = 0; i < 40; i++)
                {
                    Play.Step();
                    Assert.DoesNotContain(Play.Luka().Blocks, b => b.rect.Intersects(rect));
                }
            }
            finally
            {
                InputManager.Confirm = false;
                arrow = false;
                solid.Tiles[tile.X, tile.Y] = null;
            }
        }

        [Fact]
        public void ATileLevelWithLukasTopBlockMidJumpStopsHimEitherWay()
        {
            Play.ToPlatformer();
            // Row 8 spans y 64 to 72, within reach of the top block in a jump from the floor; the
            // 40 steps land him before he walks back.
            JumpPast(new Point(7, 8), ref InputManager.Right);
            Play.Step(40);
            Play.Walk(100);
            JumpPast(new Point(8, 8), ref InputManager.Left);
        }

        [Fact]
        public void ADoorTriggerLeavesItsDoorShutUnderAHeadInAnotherShape()
        {
            Play.ToPlatformer();
            // In shape 4 the head still reaches (112,112), yet the door stays shut: the head stops
            // at 144 and Triggers[0] stays set.
            Play.Luka().SetShape(4);
            Play.Step(60);

            Play.Walk(112);
            Assert.Equal(new Point(112, 112), Play.Head.Location);
            Play.Walk(184);
            Assert.Equal(144, Play.Head.X);
            Assert.True(GameData.CurrentSession.Triggers[0]);
        }

        [Fact]
        public void OnTheSecondScreenContinuePointsCollectiblesPaletteTriggersAndSpikes()
        {
            Play.ThroughTheDoor();
            // The door walk passes continue point 1 at tile (22,15) and records shape 5.
            Assert.Equal(1, GameData.CurrentSession.LastContinuePoint);
            Assert.Equal(5, GameData.CurrentSession.LastShape);
            Assert.Equal(new Vector4(0.22f, 0.88f, 0.88f, 1f), Play.Shown("PaletteColor1"));

            // With the camera at 160, pixel (44,124) is world (204,124), inside the first
            // collectible at tile (25,15); it is sampled before and after the walk passes all
            // three.
            Play.AssertPixel(new Vector4(0.03f, 0.1f, 0.4f, 1f), 44, 124);
            Play.Walk(240);
            Play.AssertPixel(new Vector4(0.22f, 0.88f, 0.88f, 1f), 44, 124);
            Assert.True(GameData.CurrentSession.GravitySwap && GameData.CurrentSession.AirDash && GameData.CurrentSession.TrueForm);
            Assert.True(GameData.CurrentSession.collectibles.Take(3).All(taken => taken));

            Play.Hold(ref InputManager.Right, 8);
            // The spike at tile (33,15) is at (264,120); walking onto it and waiting 120 frames
            // puts Luka back at continue point 1, (176,120), in shape 5.
            Assert.Equal(new Rectangle(264, 120, 8, 8), Level.spikeBlocks[0].rect);
            Play.Hold(ref InputManager.Right, 20);
            Play.Step(120);
            Assert.Equal(new Point(176, 112), Play.Head.Location);
            Assert.Equal(new Point(176, 120), Play.Luka().Blocks[2].rect.Location);
        }

        [Fact]
        public void CollectedAbilitiesSwapGravityDashInTheAirAndReturnToTrueForm()
        {
            Play.ThroughTheDoor();
            Play.Walk(240);

            Play.Tap(ref InputManager.Cancel, ref InputManager.Cancel_HasBeenPressed);
            Play.Step(60);
            // Cancel swaps gravity: after 60 frames his top block rests at y 8; the second Cancel
            // swaps back.
            Assert.Equal(8, Play.Luka().Blocks.Min(b => b.rect.Y));
            Play.Tap(ref InputManager.Cancel, ref InputManager.Cancel_HasBeenPressed);
            Play.Step(60);

            // Select returns him to the starting layout, now with the head at (240,120).
            Play.Tap(ref InputManager.Select, ref InputManager.Select_HasBeenPressed);
            Play.Step(60);
            Assert.Equal(new[] { new Point(240, 120), new Point(232, 120), new Point(232, 112), new Point(232, 104) },
                Play.Luka().Blocks.Select(b => b.rect.Location));

            // A jump then a second Confirm 2 frames later; with no arrow held, only the dash can
            // take the head past 250 within 3 frames.
            Play.Tap(ref InputManager.Confirm, ref InputManager.Confirm_HasBeenPressed);
            Play.Step(2);
            Play.Tap(ref InputManager.Confirm, ref InputManager.Confirm_HasBeenPressed);
            Play.Step(3);
            Assert.True(Play.Head.X > 250);
        }
    }
}
