/*
 * Sets up the window and shared globals, then runs the frame loop. Each Update reads input,
 * advances the screens and audio, and exits once Globals.Exit is set. Each Draw renders the
 * screens into a small off-screen target and stretches it into a centred window. LoadContent fills
 * the Globals fields the other classes read, such as spriteBatch, fonts and textures, before the
 * screen manager is initialized.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelroBex
{
    public class GameSelnera_Game : Game
    {
        RenderTarget2D renderTarget;

        public GameSelnera_Game()
        {
            // Set first so objects built later can load content through Globals.game.
            Globals.game = this;
            Globals.graphics = new GraphicsDeviceManager(this);
            // Preferred size only; LoadContent reads the real back-buffer size afterwards.
            Globals.graphics.PreferredBackBufferWidth = 800;
            Globals.graphics.PreferredBackBufferHeight = 480;
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            Globals.DesignResolution = new Vector2(160, 144);
            Globals.ScreenSize = new Vector2(GraphicsDevice.PresentationParameters.BackBufferWidth, GraphicsDevice.PresentationParameters.BackBufferHeight);
            Globals.RenderWindow = new Rectangle(0, 0, (int)(Globals.DesignResolution.X * Globals.ScaleFactor), (int)(Globals.DesignResolution.Y * Globals.ScaleFactor));
            // Centres the scaled picture: with an 800x480 back buffer and a scale factor of 3, the
            // window is 480x432 at (160, 24).
            Globals.RenderWindow.X = ((int)Globals.ScreenSize.X - Globals.RenderWindow.Width) / 2;
            Globals.RenderWindow.Y = ((int)Globals.ScreenSize.Y - Globals.RenderWindow.Height) / 2;
            renderTarget = new RenderTarget2D(GraphicsDevice, (int)Globals.DesignResolution.X, (int)Globals.DesignResolution.Y);

            Globals.spriteBatch = new SpriteBatch(GraphicsDevice);
            Globals.English = Content.Load<SpriteFont>(@"Font\English");
            Globals.Logo = Content.Load<Texture2D>(@"Texture\Logo");
            Globals.Black = Content.Load<Texture2D>(@"Texture\Black");
            Globals.White = Content.Load<Texture2D>(@"Texture\White");

            PaletteManager.LoadContent();
            AudioManager.LoadContent();
            ScreenManager.LoadContent(this);
            // ScreenManager is initialized only after every shared resource above has been loaded.
            ScreenManager.Initialize();
        }

        protected override void Update(GameTime gameTime)
        {
            InputManager.Update();
            ScreenManager.UpdateScreens();
            AudioManager.Update();
            // Exit is tested after the frame's updates, so a flag set during them closes the game
            // in that same frame.
            if (Globals.Exit)
            {
                Exit();
            }
            base.Update(gameTime);
        }

        // The screens draw into the 160x144 picture, shown scaled in RenderWindow through the palette.
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.SetRenderTarget(renderTarget);
            GraphicsDevice.Clear(Color.White);
            Globals.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
            ScreenManager.DrawScreens();
            Globals.spriteBatch.End();

            GraphicsDevice.SetRenderTarget(null);
            GraphicsDevice.Clear(Color.Black);
            // PointClamp scales the small picture up with hard pixel edges, and Opaque ignores its
            // alpha.
            Globals.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.PointClamp, null, null, PaletteManager.PaletteSwap);
            Globals.spriteBatch.Draw(renderTarget, Globals.RenderWindow, Color.White);
            Globals.spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
