/*
 * Runs the platform level. Load reads the map, hides object layer 3 and turns each of its tiles
 * into a door, trigger, shape trigger, collectible, spike or continue point, chosen by tile sheet,
 * and then creates the player. Each frame, unless the map overlay is open, Update advances the
 * map, the player, the doors and the triggers, and snaps the camera to the 160×144 screen the
 * player is on. Palette triggers on that screen are applied every frame. Draw layers the map,
 * blocks, current continue point, uncollected items, player and overlay in that order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using xTile.Dimensions;
using xTile.Display;

namespace BelroBex
{
    public class PlatformerScreen : GameScreen
    {
        #region Variables
        /// <summary>
        /// Overlay opened with Start; while it is Active, the gameplay updates in Update are
        /// skipped.
        /// </summary>
        private MapDisplay mapDisplay = new MapDisplay();
        public List<DoorBlock> doorBlocks = new List<DoorBlock>();
        public List<TriggerBlock> triggerBlocks = new List<TriggerBlock>();
        public List<ShapeTriggerBlock> shapeTriggers = new List<ShapeTriggerBlock>();
        public List<SpikeBlock> spikeBlocks = new List<SpikeBlock>();
        public List<ContinuePoint> continuePoints = new List<ContinuePoint>();
        public List<CollectibleBlock> collectibles = new List<CollectibleBlock>();
        private PlayerObject Luka;
        private xTile.Map map;
        private XnaDisplayDevice mapDisplayDevice = new XnaDisplayDevice(Globals.game.Content, Globals.game.GraphicsDevice);
        private xTile.Dimensions.Rectangle mapRect = new xTile.Dimensions.Rectangle(0, 0, 160, 144);
        #endregion

        #region Level Functions
        public void Load()
        {
            GameData.CurrentSession.NewGame();

            map = Globals.game.Content.Load<xTile.Map>(@"Map\GameMap");
            map.LoadTileSheets(mapDisplayDevice);
            // Layer 3 holds placement markers rather than visible art, so it is hidden from
            // drawing and only read.
            map.Layers[3].Visible = false;

            doorBlocks.Clear();
            triggerBlocks.Clear();
            shapeTriggers.Clear();
            spikeBlocks.Clear();
            continuePoints.Clear();
            collectibles.Clear();
            for (int y = 0; y < map.Layers[3].LayerHeight; y++)
            {
                for (int x = 0; x < map.Layers[3].LayerWidth; x++)
                {
                    if (map.Layers[3].Tiles[x, y] != null)
                    {
                        switch (map.Layers[3].Tiles[x, y].TileSheet.Id)
                        {
                            case "Doors":
                                // Tiles are 8 pixels, so tile (3, 2) becomes position (24, 16);
                                // the tile index tells apart the blocks of one sheet.
                                doorBlocks.Add(new DoorBlock(x * 8, y * 8, map.Layers[3].Tiles[x, y].TileIndex));
                                break;
                            case "Door Triggers":
                                triggerBlocks.Add(new TriggerBlock(x * 8, y * 8, map.Layers[3].Tiles[x, y].TileIndex));
                                break;
                            case "Shape Triggers":
                                shapeTriggers.Add(new ShapeTriggerBlock(x * 8, y * 8, map.Layers[3].Tiles[x, y].TileIndex));
                                break;
                            case "Collectables":
                                collectibles.Add(new CollectibleBlock(x * 8, y * 8, map.Layers[3].Tiles[x, y].TileIndex));
                                // Seeding with the list count gives each collectible a start frame
                                // from 0 to 999 that depends only on its order, so it is the same
                                // on every load and their animations run out of step.
                                collectibles.Last().framesElapsed = new Random(collectibles.Count()).Next(0, 1000);
                                break;
                            case "Spikes":
                                spikeBlocks.Add(new SpikeBlock(x * 8, y * 8, map.Layers[3].Tiles[x, y].TileIndex));
                                break;
                            case "Continue Points":
                                continuePoints.Add(new ContinuePoint(x * 8, y * 8));
                                break;
                        }
                    }
                }
            }

            Luka = new PlayerObject(map);

            GameData.CurrentSession.LastShape = 0;
            GameData.CurrentSession.LastContinuePoint = 0;
            // Both session values are set to 0 before Return is called.
            Luka.Return();
        }

        /// <summary>
        /// Screen column of the player's first block, by integer division: x 350 gives 350 / 160 =
        /// 2.
        /// </summary>
        public int PlayerScreenX()
        {
            return Luka.Blocks[0].rect.X / 160;
        }
        public int PlayerScreenY()
        {
            return Luka.Blocks[0].rect.Y / 144;
        }

        private void CheckPaletteTriggers()
        {
            // One screen spans 20 × 18 tiles of 8 pixels, so screen (2, 1) scans tile columns
            // 40–59 and rows 18–35.
            for (int x = PlayerScreenX() * 20; x < PlayerScreenX() * 20 + 20; x++)
            {
                for (int y = PlayerScreenY() * 18; y < PlayerScreenY() * 18 + 18; y++)
                {
                    if (map.Layers[3].Tiles[x, y] != null)
                    {
                        switch (map.Layers[3].Tiles[x, y].TileSheet.Id)
                        {
                            case "Palette Triggers":
                                // The trigger's tile index is used directly as the palette number;
                                // if several triggers are on screen, the last one scanned wins.
                                PaletteManager.SetPalette(map.Layers[3].Tiles[x, y].TileIndex);
                                break;
                        }
                    }
                }
            }
        }
        #endregion

        #region Screen Functions
        public override void Update()
        {
            // The level loads on the first update, and Draw relies on the map and player created
            // there.
            if (ScreenFramesElapsed == 0)
            {
                Load();
            }

            if (IsActive && !mapDisplay.Active)
            {
                map.Update(60L);
                Luka.Update();
                for (int i = 0; i < doorBlocks.Count(); i++)
                {
                    doorBlocks[i].Update();
                }
                for (int i = 0; i < triggerBlocks.Count(); i++)
                {
                    triggerBlocks[i].Update();
                }
                for (int i = 0; i < shapeTriggers.Count(); i++)
                {
                    shapeTriggers[i].Update();
                }
                // Integer division snaps the camera to whole screens: a player at x 350 gives
                // camera x 320, and y 200 gives camera y 144.
                Globals.Camera.X = 160 * (Luka.Blocks[0].rect.X / 160);
                Globals.Camera.Y = 144 * (Luka.Blocks[0].rect.Y / 144);
                mapRect.X = (int)Globals.Camera.X;
                mapRect.Y = (int)Globals.Camera.Y;
            }

            if (InputManager.Once_Start())
            {
                mapDisplay.Activate();
            }

            // Runs even while the overlay is open or the screen is inactive.
            CheckPaletteTriggers();

            ScreenFramesElapsed++;
        }

        public override void Draw()
        {
            map.Draw(mapDisplayDevice, mapRect);
            for (int i = 0; i < doorBlocks.Count(); i++)
            {
                doorBlocks[i].Draw();
            }
            for (int i = 0; i < triggerBlocks.Count(); i++)
            {
                triggerBlocks[i].Draw();
            }
            // Only the last reached continue point is drawn; the index starts at 0, so the map
            // needs at least one continue point.
            continuePoints[GameData.CurrentSession.LastContinuePoint].Draw();
            for (int i = 0; i < collectibles.Count(); i++)
            {
                // Collectible i is hidden once session flag i is set; NewGame makes 64 flags.
                if (!GameData.CurrentSession.collectibles[i]) collectibles[i].Draw();
            }
            Luka.Draw();

            mapDisplay.Draw();
        }
        #endregion
    }

    public enum Direction
    {
        North,
        South,
        East,
        West
    }
}
