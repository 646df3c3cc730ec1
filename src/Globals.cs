/*
 * Shared static state: the Game used to load content, the sprite batch and font used for drawing,
 * common textures, screen sizes, the camera offset and a random number source.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace BelroBex
{
    static class Globals
    {
        /// <summary>
        /// AudioManager, Track and PaletteManager load their content through this, so it must be
        /// set before their LoadContent calls.
        /// </summary>
        public static Game game;
        public static Vector2 Camera = new Vector2(0, 0);
        public static Vector2 ScreenSize;
        public static Vector2 DesignResolution;
        public static Rectangle RenderWindow;
        public static Texture2D Logo;
        public static Texture2D Black;
        public static Texture2D White;
        public static float ScaleFactor = 3f;
        public static bool Exit = false;
        public static Random RandomSeed;

        public static SpriteBatch spriteBatch;
        public static SpriteFont English;
        public static GraphicsDeviceManager graphics;
    }
}
