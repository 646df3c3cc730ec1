/*
 * Drives the player character, a body of four PlayerBlock pieces, one frame at a time. Update
 * reads input and moves the blocks pixel by pixel, and CheckCollisions can refuse each step if it
 * would enter map layer 1 or a visible door block. After that, Update advances any shape
 * transformation and checks spikes, continue points and collectables. SetShape rearranges the
 * blocks into a numbered layout by giving each block a destination, which the blocks' own
 * Transform calls move toward; while Transforming is set, walking and gravity pause. The class
 * reads and writes shared state in GameData.CurrentSession and ScreenManager.platformerScreen,
 * such as unlocked abilities, the respawn point and map fog.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using xTile.Layers;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;
using System.Linq;
using xTile;
using xTile.Dimensions;
using xTile.Tiles;

namespace BelroBex
{
    class PlayerObject
    {
        /// <summary>
        /// Counts movement since the last shape change or trigger firing. Each one-pixel step adds
        /// one per block, so with four blocks a single pixel adds 4, and CheckTriggers needs at
        /// least 8, which is two pixel steps.
        /// </summary>
        int PixelsMoved = 0;

        /// <summary>
        /// The head is added first, so Blocks[0] is the head, and CheckTriggers relies on that.
        /// Every movement loop shifts every block in this list by the same amount.
        /// </summary>
        public List<PlayerBlock> Blocks;
        PlayerBlock BlockHead;
        PlayerBlock BlockA;
        PlayerBlock BlockB;
        PlayerBlock BlockC;

        /// <summary>
        /// Air-dash trail particles; Draw removes them once their LifeRemaining reaches zero.
        /// </summary>
        List<Particle> Particles = new List<Particle>();


        /// <summary>
        /// When true, gravity pulls toward -Y and jumps push toward +Y. Update toggles it on the
        /// cancel input once the GravitySwap ability is unlocked.
        /// </summary>
        bool GravitySwapped = false;
        /// <summary>
        /// Set by SetShape and cleared only when every block reports DoneTransforming. While set,
        /// walking and gravity are skipped and SetShape refuses new shapes.
        /// </summary>
        bool Transforming = false;
        /// <summary>
        /// While HitSpikes is set, input and physics are frozen. HitTimer counts the 60 frames
        /// after a hit before respawning and also drives the blinking in Draw.
        /// </summary>
        bool HitSpikes = false;
        int HitTimer = 0;

        /// <summary>
        /// Frames of jump left. Each frame, ApplyGravity gives JumpRemaining / 3 pixels of rise and
        /// then lowers it by one. It may go negative, which counts as no jump.
        /// </summary>
        int JumpRemaining = 0;
        /// <summary>
        /// Index of the shape last passed to SetShape. It is saved as the respawn shape when a
        /// continue point is touched, and CheckTriggers compares it to the shape trigger indices.
        /// </summary>
        int LastShape = 0;

        /// <summary>
        /// Same countdown scheme as JumpRemaining, but for horizontal dash distance. While it is
        /// positive, walking and gravity are suspended.
        /// </summary>
        int AirDashRemaining = 0;

        /// <summary>
        /// Starting counters: a full jump first rises 24 / 3 = 8 pixels in a frame, and a dash
        /// first moves 20 / 3 = 6 pixels.
        /// </summary>
        int JumpStrength = 24;
        int AirDashStrength = 20;


        /// <summary>
        /// Walking moves up to Weight pixels per frame and gravity pulls Weight + 1, so 2 and 3
        /// pixels.
        /// </summary>
        int Weight = 2;

        /// <summary>
        /// Facing used for the air dash: true is right (+X), false is left.
        /// </summary>
        bool LastDirection = true;

        /// <summary>
        /// Tile map whose layer at index 1 holds the solid tiles; any non-null tile there blocks
        /// movement.
        /// </summary>
        xTile.Map map;

        public PlayerObject(xTile.Map Map)
        {
            Blocks = new List<PlayerBlock>();
            BlockHead = new PlayerBlock(16, 16, "Head");
            BlockA = new PlayerBlock(8, 0, "Block");
            BlockB = new PlayerBlock(8, 8, "Block");
            BlockC = new PlayerBlock(8, 16, "Block");
            Blocks.Add(BlockHead);
            Blocks.Add(BlockA);
            Blocks.Add(BlockB);
            Blocks.Add(BlockC);
            map = Map;
        }

        /// <summary>
        /// Marks the fog cell containing the head as revealed. Cells are 160 by 144 pixels, so a
        /// head at (330, 150) marks cell [2, 1].
        /// </summary>
        private void CheckMapFog()
        {
            if (!GameData.CurrentSession.MapFog[BlockHead.rect.X / 160, BlockHead.rect.Y / 144])
            {
                GameData.CurrentSession.MapFog[BlockHead.rect.X / 160, BlockHead.rect.Y / 144] = true;
            }
        }


        /// <summary>
        /// Starts a transformation into layout Shape. It is accepted only when no transform is
        /// running and no jump is in progress (JumpRemaining &lt;= 0); otherwise the call does
        /// nothing. Each block's destination starts at its current position, the head's destination
        /// is shifted 24 pixels, and the other three blocks are placed at 8-pixel offsets from that
        /// head destination.
        /// </summary>
        public void SetShape(int Shape)
        {
            if (!Transforming && JumpRemaining <= 0)
            {
                LastShape = Shape;
                // A shape change cancels any gravity swap, so the head's destination below is
                // raised by 24 pixels.
                GravitySwapped = false;
                // Resets the distance counter, so a trigger under the new shape needs fresh
                // movement.
                PixelsMoved = 0;
                for (int i = 0; i < (Blocks.Count()); i++)
                {
                    // Every destination begins at the block's current position. Blocks given no
                    // new target below stay where they are; for a shape number outside 0 to 6 that
                    // is all three side blocks.
                    Blocks[i].DestinationCoord.X = Blocks[i].rect.X;
                    Blocks[i].DestinationCoord.Y = Blocks[i].rect.Y;
                }

                if (!GravitySwapped)
                {
                    BlockHead.DestinationCoord.Y -= 24;
                }
                else
                {
                    BlockHead.DestinationCoord.Y += 24;
                }

                // Update clears this once every block's DoneTransforming returns true; until then
                // movement and gravity are paused.
                Transforming = true;

                // Offsets are multiples of 8 from the head's destination. For shape 0 with the
                // head target at (100, 76), A goes to (92, 76), B to (92, 68) and C to (92, 60), a
                // column left of the head. Shapes 1 and 3 mirror shapes 0 and 2 to the right and
                // set FlippedHorizontal.
                switch (Shape)
                {
                    case 0://2x3
                        BlockA.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 8;
                        BlockA.DestinationCoord.Y = (BlockHead.DestinationCoord.Y);
                        BlockB.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 8;
                        BlockB.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) - 8;
                        BlockC.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 8;
                        BlockC.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) - 16;
                        BlockHead.FlippedHorizontal = false;
                        BlockA.FlippedHorizontal = false;
                        BlockB.FlippedHorizontal = false;
                        BlockC.FlippedHorizontal = false;
                        break;
                    case 1://2x3
                        BlockA.DestinationCoord.X = (BlockHead.DestinationCoord.X) + 8;
                        BlockA.DestinationCoord.Y = (BlockHead.DestinationCoord.Y);
                        BlockB.DestinationCoord.X = (BlockHead.DestinationCoord.X) + 8;
                        BlockB.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) - 8;
                        BlockC.DestinationCoord.X = (BlockHead.DestinationCoord.X) + 8;
                        BlockC.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) - 16;
                        BlockHead.FlippedHorizontal = true;
                        BlockA.FlippedHorizontal = true;
                        BlockB.FlippedHorizontal = true;
                        BlockC.FlippedHorizontal = true;
                        break;
                    // A and B stack left of the head, and C sits 16 pixels left of the head at B's
                    // height.
                    case 2://3x2
                        BlockA.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 8;
                        BlockA.DestinationCoord.Y = (BlockHead.DestinationCoord.Y);
                        BlockB.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 8;
                        BlockB.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) - 8;
                        BlockC.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 16;
                        BlockC.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) - 8;
                        BlockHead.FlippedHorizontal = false;
                        BlockA.FlippedHorizontal = false;
                        BlockB.FlippedHorizontal = false;
                        BlockC.FlippedHorizontal = false;
                        break;
                    case 3://3x2
                        BlockA.DestinationCoord.X = (BlockHead.DestinationCoord.X) + 8;
                        BlockA.DestinationCoord.Y = (BlockHead.DestinationCoord.Y);
                        BlockB.DestinationCoord.X = (BlockHead.DestinationCoord.X) + 8;
                        BlockB.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) - 8;
                        BlockC.DestinationCoord.X = (BlockHead.DestinationCoord.X) + 16;
                        BlockC.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) - 8;
                        BlockHead.FlippedHorizontal = true;
                        BlockA.FlippedHorizontal = true;
                        BlockB.FlippedHorizontal = true;
                        BlockC.FlippedHorizontal = true;
                        break;
                    // A and B extend left along the head's row, and C sits directly below A.
                    case 4://3x2
                        BlockA.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 8;
                        BlockA.DestinationCoord.Y = (BlockHead.DestinationCoord.Y);
                        BlockB.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 16;
                        BlockB.DestinationCoord.Y = (BlockHead.DestinationCoord.Y);
                        BlockC.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 8;
                        BlockC.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) + 8;
                        BlockHead.FlippedHorizontal = false;
                        BlockA.FlippedHorizontal = false;
                        BlockB.FlippedHorizontal = false;
                        BlockC.FlippedHorizontal = false;
                        break;
                    // Fills a 2x2 square with the head at its top right.
                    case 5://L
                        BlockA.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 8;
                        BlockA.DestinationCoord.Y = (BlockHead.DestinationCoord.Y);
                        BlockB.DestinationCoord.X = (BlockHead.DestinationCoord.X);
                        BlockB.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) + 8;
                        BlockC.DestinationCoord.X = (BlockHead.DestinationCoord.X) - 8;
                        BlockC.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) + 8;
                        BlockHead.FlippedHorizontal = false;
                        BlockA.FlippedHorizontal = false;
                        BlockB.FlippedHorizontal = false;
                        BlockC.FlippedHorizontal = false;
                        break;
                    // Stacks all three blocks directly below the head, giving one column four
                    // blocks tall.
                    case 6://T
                        BlockA.DestinationCoord.X = (BlockHead.DestinationCoord.X);
                        BlockA.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) + 8;
                        BlockB.DestinationCoord.X = (BlockHead.DestinationCoord.X);
                        BlockB.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) + 16;
                        BlockC.DestinationCoord.X = (BlockHead.DestinationCoord.X);
                        BlockC.DestinationCoord.Y = (BlockHead.DestinationCoord.Y) + 24;
                        BlockHead.FlippedHorizontal = false;
                        BlockA.FlippedHorizontal = false;
                        BlockB.FlippedHorizontal = false;
                        BlockC.FlippedHorizontal = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Respawn: puts every block on the top-left of the current continue point and asks
        /// SetShape for the shape saved with that point, so the blocks spread out from there.
        /// SetShape ignores the request while a transform is running or JumpRemaining is positive.
        /// </summary>
        public void Return()
        {
            for (int i = 0; i < (Blocks.Count()); i++)
            {
                Blocks[i].rect.X = ScreenManager.platformerScreen.continuePoints[GameData.CurrentSession.LastContinuePoint].rect.X;
                Blocks[i].rect.Y = ScreenManager.platformerScreen.continuePoints[GameData.CurrentSession.LastContinuePoint].rect.Y;
                SetShape(GameData.CurrentSession.LastShape);
            }
        }

        /// <summary>
        /// Detects spike contact and runs the respawn delay. The first overlap of any block with
        /// any spike starts a 60-frame timer; while HitSpikes is set, no overlaps are tested and
        /// the timer drops by one per call. When it reaches 0 the hit is cleared and Return
        /// respawns the player, so a hit at frame f respawns at frame f + 60.
        /// </summary>
        public void CheckSpikes()
        {
            if (!HitSpikes)
            {
                for (int i = 0; i < (Blocks.Count()); i++)
                {
                    for (int j = 0; j < (ScreenManager.platformerScreen.spikeBlocks.Count()); j++)
                    {
                        if (Blocks[i].rect.Intersects(ScreenManager.platformerScreen.spikeBlocks[j].rect))
                        {
                            HitSpikes = true;
                            HitTimer = 60;
                        }
                    }
                }
            }
            else { HitTimer--; }

            if (HitSpikes && HitTimer == 0)
            {
                HitSpikes = false;
                Return();
            }
        }

        /// <summary>
        /// Records the continue point any block overlaps, with the current shape, as the respawn
        /// target. If several overlap, the highest index in continuePoints wins, because later
        /// matches overwrite earlier ones.
        /// </summary>
        public void CheckContinuePoints()
        {
            for (int i = 0; i < (Blocks.Count()); i++)
            {
                for (int j = 0; j < (ScreenManager.platformerScreen.continuePoints.Count()); j++)
                {
                    if (Blocks[i].rect.Intersects(ScreenManager.platformerScreen.continuePoints[j].rect))
                    {
                        GameData.CurrentSession.LastContinuePoint = j;
                        GameData.CurrentSession.LastShape = LastShape;
                    }
                }
            }

            // Same respawn condition as in CheckSpikes, which runs just before this in Update.
            if (HitSpikes && HitTimer == 0)
            {
                HitSpikes = false;
                Return();
            }
        }

        /// <summary>
        /// Grants the ability tied to each collectible any block overlaps: number 0 unlocks gravity
        /// swapping, 1 the air dash and 2 TrueForm, while other numbers only mark the item
        /// collected. The session's collectibles array is indexed like the screen's list. The
        /// overlap is tested every frame, so a touched item is re-applied each frame, which leaves
        /// the flags unchanged.
        /// </summary>
        public void CheckCollectables()
        {
            for (int i = 0; i < (Blocks.Count()); i++)
            {
                for (int j = 0; j < (ScreenManager.platformerScreen.collectibles.Count()); j++)
                {
                    if (Blocks[i].rect.Intersects(ScreenManager.platformerScreen.collectibles[j].rect))
                    {
                        switch (ScreenManager.platformerScreen.collectibles[j].Number)
                        {
                            case 0:
                                GameData.CurrentSession.GravitySwap = true;
                                break;
                            case 1:
                                GameData.CurrentSession.AirDash = true;
                                break;
                            case 2:
                                GameData.CurrentSession.TrueForm = true;
                                break;
                        }
                        GameData.CurrentSession.collectibles[j] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Fires a trigger block when three things hold: the head's top-left equals the block's
        /// top-left exactly, the shape trigger at the same index in shapeTriggers has a
        /// TriggerIndex equal to LastShape, and PixelsMoved is at least 8. Because indexes are
        /// paired, shapeTriggers must have at least as many entries as triggerBlocks. Resetting
        /// PixelsMoved stops the same tile from firing again until two more pixel steps are made.
        /// </summary>
        public void CheckTriggers()
        {
            for (int i = 0; i < (ScreenManager.platformerScreen.triggerBlocks.Count()); i++)
            {
                if ((Blocks[0].rect.X == ScreenManager.platformerScreen.triggerBlocks[i].rect.X) && (Blocks[0].rect.Y == ScreenManager.platformerScreen.triggerBlocks[i].rect.Y) && ScreenManager.platformerScreen.shapeTriggers[i].TriggerIndex == LastShape && PixelsMoved >= 8)
                {
                    ScreenManager.platformerScreen.triggerBlocks[i].Toggle();
                    PixelsMoved = 0;
                }
            }
        }

        /// <summary>
        /// Applies the shape of the first shape trigger any block overlaps, checking blocks in list
        /// order, and reports whether one was found. It returns true even when SetShape ignores the
        /// request because a transform or jump is running.
        /// </summary>
        public bool CheckShapeTriggers()
        {
            for (int i = 0; i < (Blocks.Count()); i++)
            {
                for (int j = 0; j < (ScreenManager.platformerScreen.shapeTriggers.Count()); j++)
                {
                    if (Blocks[i].rect.Intersects(ScreenManager.platformerScreen.shapeTriggers[j].rect))
                    {
                        SetShape(ScreenManager.platformerScreen.shapeTriggers[j].TriggerIndex);
                        PixelsMoved = 0;
                        return true;
                    }
                }
            }
            return false;
        }

        // Handles collisions for all 4 directions
        public bool CheckCollisions(Direction direction)
        {
            // Returns true when a one-pixel step in the given direction would enter a solid
            // layer-1 tile or a visible door block, testing each block against the 8-pixel tile
            // grid. Trigger blocks are checked on every call, so they can fire during each
            // movement step.
            CheckTriggers();

            switch (direction)
            {
                case Direction.North://UP

                    for (int i = 0; i < (Blocks.Count()); i++)
                    {
                        // Locate the Tile it's attempting to go into
                        int column = Blocks[i].rect.X / 8;
                        // Subtracting 1 tests the pixel row just above the block: a block at Y =
                        // 16 gives row 15 / 8 = 1, the tile spanning Y 8 to 15.
                        int row = (Blocks[i].rect.Y - 1) / 8;

                        // If the PlayerBlock is aligned with the 8x8 grid
                        if (Blocks[i].rect.X % 8 == 0)
                        {
                            // Checks for Door Blocks
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                // Doors count only while Visible and are matched by exact
                                // top-left, so a door must sit on the 8-pixel grid to be found.
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == column * 8 && ScreenManager.platformerScreen.doorBlocks[k].rect.Y == row * 8)
                                    {
                                        return true;
                                    }
                                }
                            }

                            // Any tile present in layer 1 is solid; empty cells are null.
                            if (map.Layers[1].Tiles[column, row] != null)
                            {
                                return true;
                            }
                        }
                        // If the PlayerBlock is NOT aligned with the 8x8 grid
                        else if (Blocks[i].rect.X % 8 != 0)
                        {
                            // Checks for Door Blocks
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == (column) * 8 && ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8)
                                    {
                                        return true;
                                    }
                                }
                            }

                            // A block off the grid horizontally spans two columns, so the column
                            // to the right is checked too. At X = 13 that means columns 1 (8 to
                            // 15) and 2 (16 to 23).
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == (column) * 8 + 8 && ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8)
                                    {
                                        return true;
                                    }
                                }
                            }
                            if (map.Layers[1].Tiles[column, row] != null)
                            {
                                return true;
                            }

                            if (map.Layers[1].Tiles[column + 1, row] != null)
                            {
                                return true;
                            }

                        }

                    }
                    break;

                case Direction.South://DOWN

                    for (int i = 0; i < (Blocks.Count()); i++)
                    {
                        // Locate the Tile it's attempting to go into
                        int column = Blocks[i].rect.X / 8;
                        // row + 1 below is the next tile row down from the one holding the block's
                        // top edge; at Y = 16 that is row 3, spanning 24 to 31.
                        int row = Blocks[i].rect.Y / 8;

                        // If the PlayerBlock is aligned with the 8x8 grid
                        if (Blocks[i].rect.X % 8 == 0)
                        {

                            // Checks for Door Blocks
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == column * 8 && ScreenManager.platformerScreen.doorBlocks[k].rect.Y == row * 8 + 8)
                                    {
                                        return true;
                                    }
                                }
                            }

                            if (map.Layers[1].Tiles[column, row + 1] != null)
                            {
                                return true;
                            }
                        }
                        // If the PlayerBlock is NOT aligned with the 8x8 grid
                        else if (Blocks[i].rect.X % 8 != 0)
                        {
                            // Checks for Door Blocks
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                // Off the grid horizontally, both the column under the left edge
                                // and the one to its right are tested.
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == (column) * 8 + 8 && ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8 + 8)
                                    {
                                        return true;
                                    }
                                }
                            }

                            // Checks for Door Blocks
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == (column) * 8 && ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8 + 8)
                                    {
                                        return true;
                                    }
                                }
                            }

                            if (map.Layers[1].Tiles[column + 1, row + 1] != null)
                            {
                                return true;
                            }


                            if (map.Layers[1].Tiles[column, row + 1] != null)
                            {
                                return true;
                            }
                        }
                    }
                    break;

                case Direction.East://RIGHT

                    for (int i = 0; i < (Blocks.Count()); i++)
                    {
                        // Locate the Tile it's attempting to go into
                        int column = Blocks[i].rect.X / 8;
                        // For sideways moves, alignment is tested on Y, because a block off the
                        // grid vertically spans two rows. column + 1 is the tile right of the one
                        // holding the block's left edge.
                        int row = Blocks[i].rect.Y / 8;

                        // If the PlayerBlock is aligned with the 8x8 grid
                        if (Blocks[i].rect.Y % 8 == 0)
                        {
                            // Checks for Door Blocks
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == (column) * 8 + 8 && ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8)
                                    {
                                        return true;
                                    }
                                }
                            }

                            if (map.Layers[1].Tiles[column + 1, row] != null)
                            {
                                return true;
                            }
                        }
                        // If the PlayerBlock is NOT aligned with the 8x8 grid
                        else if (Blocks[i].rect.Y % 8 != 0)
                        {
                            // Checks for Door Blocks
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    // A door in either of the two rows the block spans stops the
                                    // step.
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == (column) * 8 + 8 && (ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8 + 8 || ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8))
                                    {
                                        return true;
                                    }
                                }
                            }

                            if (map.Layers[1].Tiles[column + 1, row] != null)
                            {
                                return true;
                            }

                            if (map.Layers[1].Tiles[column + 1, row + 1] != null)
                            {
                                return true;
                            }
                        }
                    }
                    break;

                case Direction.West://LEFT

                    for (int i = 0; i < (Blocks.Count()); i++)
                    {
                        // Locate the Tile it's attempting to go into
                        int column = (Blocks[i].rect.X - 1) / 8;
                        int row = Blocks[i].rect.Y / 8;

                        // If the PlayerBlock is aligned with the 8x8 grid
                        if (Blocks[i].rect.Y % 8 == 0)
                        {
                            // Checks for Door Blocks
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == (column) * 8 && ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8)
                                    {
                                        return true;
                                    }
                                }
                            }

                            // The column comes from X - 1, the pixel just left of the block, so at
                            // X = 24 the tested column is 23 / 8 = 2, spanning 16 to 23.
                            if (map.Layers[1].Tiles[column, row] != null)
                            {
                                return true;
                            }
                        }
                        // If the PlayerBlock is NOT aligned with the 8x8 grid
                        else if (Blocks[i].rect.Y % 8 != 0)
                        {
                            // Checks for Door Blocks
                            for (int k = 0; k < ScreenManager.platformerScreen.doorBlocks.Count(); k++)
                            {
                                if (ScreenManager.platformerScreen.doorBlocks[k].Visible() == true)
                                {
                                    if (ScreenManager.platformerScreen.doorBlocks[k].rect.X == (column) * 8 && (ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8 + 8 || ScreenManager.platformerScreen.doorBlocks[k].rect.Y == (row) * 8))
                                    {
                                        return true;
                                    }
                                }
                            }

                            if (map.Layers[1].Tiles[column, row] != null)
                            {
                                return true;
                            }

                            // row + 1 covers the lower of the two rows an off-grid block spans.
                            if (map.Layers[1].Tiles[column, row + 1] != null)
                            {
                                return true;
                            }
                        }
                    }
                    break;
            }
            // No blocker matched for any block, so the step is free.
            return false;
        }

        /// <summary>
        /// Starts a jump only when standing, which means blocked toward the current gravity (South
        /// normally, North when swapped), and only when no jump is still running. Otherwise the
        /// press becomes an air dash if that ability is unlocked.
        /// </summary>
        public void Jump()
        {
            if (!GravitySwapped)
            {
                if (CheckCollisions(Direction.South) && JumpRemaining <= 0)
                {
                    JumpRemaining = JumpStrength;
                }
                else if (GameData.CurrentSession.AirDash)
                {
                    AirDash();
                }
            }
            else
            {
                if (CheckCollisions(Direction.North) && JumpRemaining <= 0)
                {
                    JumpRemaining = JumpStrength;
                }
                else if (GameData.CurrentSession.AirDash)
                {
                    AirDash();
                }
            }
        }

        /// <summary>
        /// Starts a dash only when none is running; its direction is read from LastDirection each
        /// frame in ApplyGravity.
        /// </summary>
        private void AirDash()
        {
            if (AirDashRemaining <= 0)
            {
                AirDashRemaining = AirDashStrength;
            }
        }

        /// <summary>
        /// Walks up to Weight pixels left, one pixel at a time, with a collision test before every
        /// step so the player stops flush against a wall. It does nothing during an air dash, and
        /// the facing is recorded even if no step succeeds.
        /// </summary>
        public void MoveLeft()
        {
            if (AirDashRemaining <= 0)
            {
                LastDirection = false;
                for (int i = Weight; i > 0; i--)
                {
                    if (!CheckCollisions(Direction.West))
                    {
                        for (int j = 0; j < (Blocks.Count()); j++)
                        {
                            Blocks[j].rect.X--;
                            PixelsMoved++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of MoveLeft toward +X.
        /// </summary>
        public void MoveRight()
        {
            if (AirDashRemaining <= 0)
            {
                LastDirection = true;
                for (int i = Weight; i > 0; i--)
                {
                    if (!CheckCollisions(Direction.East))
                    {
                        for (int j = 0; j < (Blocks.Count()); j++)
                        {
                            Blocks[j].rect.X++;
                            PixelsMoved++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame vertical and dash motion. The whole body, including the counter decrements at
        /// the end, is skipped while transforming, so jumps and dashes pause during a transform.
        /// </summary>
        public void ApplyGravity()
        {
            if (!Transforming)
            {
                // if SPACE is being held, you jump higher 
                if (!InputManager.Confirm)
                {
                    // Releasing the button cuts the jump quickly with integer truncation: 24
                    // becomes 18, is decremented to 17, then becomes 12 the next frame.
                    JumpRemaining = (int)(JumpRemaining * 0.75);
                }

                if (AirDashRemaining <= 0)
                {
                    // Contorls whether or not gravity is reversed
                    if (!GravitySwapped)
                    {
                        // Gravity is tried in Weight + 1 single-pixel steps (3 per frame) before
                        // the jump. On the first frame of a jump from the ground, gravity is
                        // blocked and the player rises the full 8. After that the net rise is
                        // JumpRemaining / 3 - 3, which is positive only while JumpRemaining is at
                        // least 12.
                        for (int i = Weight + 1; i > 0; i--)
                        {
                            // Don't Apply Gravity when there is a Wall
                            if (!CheckCollisions(Direction.South))
                            {
                                // Apply Gravity
                                for (int j = 0; j < (Blocks.Count()); j++)
                                {
                                    Blocks[j].rect.Y++;
                                    PixelsMoved++;
                                }
                            }
                        }

                        // Checks if player is jumping, reduces speed so it goes from full speed down to nothing.
                        // Don't Apply Jumping when there is a Wall
                        for (int i = JumpRemaining / 3; i > 0; i--)
                        {
                            if (!CheckCollisions(Direction.North))
                            {
                                // Apply Jumping
                                for (int j = 0; j < (Blocks.Count()); j++)
                                {
                                    Blocks[j].rect.Y--;
                                    PixelsMoved++;
                                }
                            }
                        }
                    }

                    else
                    {
                        // Swapped branch: the same steps with the signs reversed, gravity toward
                        // -Y and the jump toward +Y.
                        for (int i = Weight + 1; i > 0; i--)
                        {
                            // Don't Apply Gravity when there is a Wall
                            if (!CheckCollisions(Direction.North))
                            {
                                // Apply Gravity
                                for (int j = 0; j < (Blocks.Count()); j++)
                                {
                                    Blocks[j].rect.Y--;
                                    PixelsMoved++;
                                }
                            }
                        }

                        // Checks if player is jumping, reduces speed so it goes from full speed down to nothing.
                        // Don't Apply Jumping when there is a Wall
                        for (int i = JumpRemaining / 3; i > 0; i--)
                        {
                            if (!CheckCollisions(Direction.South))
                            {
                                // Apply Jumping
                                for (int j = 0; j < (Blocks.Count()); j++)
                                {
                                    Blocks[j].rect.Y++;
                                    PixelsMoved++;
                                }
                            }
                        }
                    }
                 }

                // Air Dash Ability Code
                if (LastDirection)
                {
                    // Dashes AirDashRemaining / 3 pixels in the facing direction, 6 on the first
                    // frame of a full dash; at zero or below the loop does not run. Particles are
                    // spawned at the head inside the per-block loop, so each pixel step adds four
                    // particles, or eight when i is a multiple of 3.
                    for (int i = AirDashRemaining / 3; i > 0; i--)
                    {
                        if (!CheckCollisions(Direction.East))
                        {
                            // Apply Air Dash
                            for (int j = 0; j < (Blocks.Count()); j++)
                            {
                                Blocks[j].rect.X++;
                                PixelsMoved++;
                                if (i % 3 == 0)
                                {
                                    Particles.Add(new Particle(BlockHead.rect.X, BlockHead.rect.Y, 20));
                                    Particles.Add(new Particle(BlockHead.rect.X, (BlockHead.rect.Y + 4), 12));
                                }
                                else
                                {
                                    Particles.Add(new Particle(BlockHead.rect.X, (BlockHead.rect.Y + 2), 15));
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int i = AirDashRemaining / 3; i > 0; i--)
                    {
                        if (!CheckCollisions(Direction.West))
                        {
                            // Apply Air Dash
                            for (int j = 0; j < (Blocks.Count()); j++)
                            {
                                Blocks[j].rect.X--;
                                PixelsMoved++;
                                if (i % 3 == 0)
                                {
                                    Particles.Add(new Particle(BlockHead.rect.X, BlockHead.rect.Y, 20));
                                    Particles.Add(new Particle(BlockHead.rect.X, (BlockHead.rect.Y + 4), 12));
                                }
                                else
                                {
                                    Particles.Add(new Particle(BlockHead.rect.X, (BlockHead.rect.Y + 2), 15));
                                }
                            }
                        }
                    }
                }

            // Both counters fall every non-transforming frame and keep going below zero. Every
            // check uses <= 0 or division by 3, so negative values act as idle.
            JumpRemaining--;
            AirDashRemaining--;
            }
        }

        /// <summary>
        /// Frame order: input and physics run only when not hit by spikes, then the transform step,
        /// then fog, spikes, continue points and collectables. This way respawn and pickups see
        /// this frame's final position.
        /// </summary>
        public void Update()
        {
            if (!HitSpikes)
            {
                // Only for movement
                if (!Transforming)
                {
                    if (InputManager.Right)
                    {
                        MoveRight();
                    }
                    if (InputManager.Left)
                    {
                        MoveLeft();
                    }
                }

                if (InputManager.Once_Down())
                {

                    CheckShapeTriggers();

                }

                // Going back to shape 0 needs the TrueForm ability and a different current shape,
                // and SetShape may still ignore it.
                if (InputManager.Once_Select() && GameData.CurrentSession.TrueForm && LastShape != 0)
                {
                    PixelsMoved = 0;
                    SetShape(0);
                }

                if (InputManager.Once_Confirm())
                {
                    Jump();
                }

                // Gravity swapper
                if (InputManager.Once_Cancel() && GameData.CurrentSession.GravitySwap)
                {
                    // Flips the gravity direction; the ApplyGravity call below already uses the
                    // new direction.
                    if (GravitySwapped)
                    {
                        GravitySwapped = false;
                    }
                    else if (!GravitySwapped)
                    {
                        GravitySwapped = true;
                    }
                }

                // Runs after input, so a jump started this frame already rises.
                ApplyGravity();


            }

            // Counts blocks whose DoneTransforming is true after their Update; Transforming is
            // cleared only when all of them are done.
            int transformed = 0;

            for (int i = 0; i < Blocks.Count(); i++)
            {
                Blocks[i].Update();

                if (Blocks[i].DoneTransforming())
                {
                    transformed++;
                }
            }

            if (transformed == Blocks.Count())
            {
                Transforming = false;
            }

            // While any block is unfinished, every block gets Transform, including ones already
            // done.
            if (Transforming)
            {
                for (int i = 0; i < Blocks.Count(); i++)
                {

                    Blocks[i].Transform();

                }
            }

            // These checks run even while HitSpikes is set, which is what lets CheckSpikes count
            // the timer down.
            CheckMapFog();

            CheckSpikes();

            CheckContinuePoints();

            CheckCollectables();
        }

        public void Draw()
        {
            for (int i = 0; i < Particles.Count(); i++)
            {
                Particles[i].Draw();

            }

            for (int i = 0; i < Particles.Count(); i++)
            {
                // Removing shifts later items down, so i steps back to test the item that moved
                // into this slot.
                if (Particles[i].LifeRemaining == 0)
                {
                    Particles.Remove(Particles[i]);
                    i--;
                }
            }

            // During the 60-frame hit the blocks are drawn only when HitTimer is a multiple of 4,
            // one frame in four, so they blink. Outside a hit HitTimer is 0 and they always draw.
            if (HitTimer % 4 == 0)
            {
                for (int i = 0; i < Blocks.Count(); i++)
                {
                    Blocks[i].Draw();
                }
            }

        }
    }

}
