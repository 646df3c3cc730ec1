// Stand-in for xTile, the tile-map library BelroBex was written against, which no registry serves.
// It holds only what the game calls (PlatformerScreen, PlayerObject): a map of layers of 8x8 tiles
// from named tile sheets, its reader for Content.Load<Map>, and a display device that draws it.
// The map's source is plain text (src/Content/Map/GameMap.txt), wrapped into an .xnb by stubs/XnbWriter:
//   sheet IMAGE ID        a tile sheet: its texture's asset name, then its Id (which may hold spaces)
//   tile CHAR INDEX ID    what CHAR stands for in a layer: tile INDEX of the sheet ID
//   layer                 a new layer; the rows that follow are its tiles, '.' where there is none
// Lines starting with "//" and blank lines are passed over.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using xTile.Display;
using xTile.Layers;
using xTile.Tiles;

namespace xTile
{
    public class Map
    {
        public List<Layer> Layers = new List<Layer>();
        public List<TileSheet> TileSheets = new List<TileSheet>();

        public void LoadTileSheets(XnaDisplayDevice displayDevice)
        {
            foreach (TileSheet tileSheet in TileSheets)
            {
                displayDevice.LoadTileSheet(tileSheet);
            }
        }

        // The stand-in's tiles are not animated: there is nothing to advance.
        public void Update(long timeInterval)
        {
        }

        // Draws each visible layer's tiles that fall inside the viewport, offset by it.
        public void Draw(XnaDisplayDevice displayDevice, xTile.Dimensions.Rectangle viewport)
        {
            displayDevice.BeginScene();
            foreach (Layer layer in Layers)
            {
                if (!layer.Visible)
                {
                    continue;
                }
                for (int y = Math.Max(0, viewport.Y / 8); y <= Math.Min(layer.LayerHeight - 1, (viewport.Y + viewport.Height - 1) / 8); y++)
                {
                    for (int x = Math.Max(0, viewport.X / 8); x <= Math.Min(layer.LayerWidth - 1, (viewport.X + viewport.Width - 1) / 8); x++)
                    {
                        if (layer.Tiles[x, y] != null)
                        {
                            displayDevice.DrawTile(layer.Tiles[x, y], x * 8 - viewport.X, y * 8 - viewport.Y);
                        }
                    }
                }
            }
            displayDevice.EndScene();
        }
    }

    public class MapReader : ContentTypeReader<Map>
    {
        protected override Map Read(ContentReader input, Map existingInstance)
        {
            Map map = new Map();
            Dictionary<char, Tile> legend = new Dictionary<char, Tile>();
            List<string> rows = null;
            foreach (string line in (input.ReadString() + "\nlayer").Split('\n'))
            {
                string text = line.TrimEnd('\r');
                string[] words = text.Split(' ', 4);
                if (text.Length == 0 || text.StartsWith("//"))
                {
                    continue;
                }
                if (text == "layer")
                {
                    if (rows != null)
                    {
                        map.Layers.Add(new Layer(rows, legend));
                    }
                    rows = new List<string>();
                }
                else if (rows != null)
                {
                    rows.Add(text);
                }
                else if (words[0] == "sheet")
                {
                    map.TileSheets.Add(new TileSheet { ImageSource = words[1], Id = text.Split(' ', 3)[2] });
                }
                else if (words[0] == "tile")
                {
                    legend[words[1][0]] = new Tile { TileIndex = int.Parse(words[2]), TileSheet = map.TileSheets.Find(sheet => sheet.Id == words[3]) };
                }
            }
            return map;
        }
    }
}

namespace xTile.Layers
{
    public class Layer
    {
        public int LayerWidth;
        public int LayerHeight;
        public bool Visible = true;
        public Tile[,] Tiles;

        public Layer(List<string> rows, Dictionary<char, Tile> legend)
        {
            LayerWidth = rows[0].Length;
            LayerHeight = rows.Count;
            Tiles = new Tile[LayerWidth, LayerHeight];
            for (int y = 0; y < LayerHeight; y++)
            {
                for (int x = 0; x < LayerWidth; x++)
                {
                    legend.TryGetValue(rows[y][x], out Tiles[x, y]);
                }
            }
        }
    }
}

namespace xTile.Tiles
{
    public class TileSheet
    {
        public string Id;
        public string ImageSource;
    }

    public class Tile
    {
        public TileSheet TileSheet;
        public int TileIndex;
    }
}

namespace xTile.Dimensions
{
    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}

namespace xTile.Display
{
    // Draws 8x8 tiles from each sheet's texture, in rows of texture width / 8 tiles, with its own SpriteBatch.
    public class XnaDisplayDevice
    {
        ContentManager content;
        SpriteBatch spriteBatch;
        Dictionary<TileSheet, Texture2D> textures = new Dictionary<TileSheet, Texture2D>();

        public XnaDisplayDevice(ContentManager contentManager, GraphicsDevice graphicsDevice)
        {
            content = contentManager;
            spriteBatch = new SpriteBatch(graphicsDevice);
        }

        public void LoadTileSheet(TileSheet tileSheet)
        {
            textures[tileSheet] = content.Load<Texture2D>(tileSheet.ImageSource);
        }

        public void BeginScene()
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
        }

        public void DrawTile(Tile tile, int x, int y)
        {
            Texture2D texture = textures[tile.TileSheet];
            // Tiles are always 8x8 here, whatever the sheet, while xTile takes the tile size from
            // each TileSheet.
            int columns = texture.Width / 8;
            spriteBatch.Draw(texture, new Microsoft.Xna.Framework.Rectangle(x, y, 8, 8),
                new Microsoft.Xna.Framework.Rectangle(tile.TileIndex % columns * 8, tile.TileIndex / columns * 8, 8, 8), Color.White);
        }

        public void EndScene()
        {
            spriteBatch.End();
        }
    }
}
