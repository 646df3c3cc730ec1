/*
 * Runs the title menu with Start, Palette and Scale entries. Start fades to the platformer screen,
 * Palette steps to the next palette, and Scale lowers the render scale and recenters the render
 * window. Select sets the exit flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelroBex
{
    public class TitleScreen : GameScreen
    {
        private MenuSet Menu = new MenuSet(14, 20, 3, Color.White);
        private Vector2 TextPos = new Vector2(12, 132);
        private Texture2D Screenshot;
        Rectangle rect;
        int sinX;

        public override void Update()
        {
            // On the first frame, the entry texts and a 16-pixel stagger of each entry's x are
            // set, and the screenshot texture is loaded.
            if (ScreenFramesElapsed == 0)
            {
                Menu.Entry[0].Text = "Start";

                Menu.Entry[1].Text = "Palette";
                Menu.Entry[1].Position.X = Menu.Entry[0].Position.X + 16;

                Menu.Entry[2].Text = "Scale";
                Menu.Entry[2].Position.X = Menu.Entry[1].Position.X + 16;

                Screenshot = Globals.game.Content.Load<Texture2D>(@"Texture\TitleScreen");
                rect = new Rectangle(0, 0, Screenshot.Width, Screenshot.Height);
            }

            Menu.Update();
            if (InputManager.Once_Confirm())
            {
                switch (Menu.CurrentItem)
                {
                    case 0:
                        FadeTo(ScreenManager.platformerScreen);
                        break;
                    case 1:
                        PaletteManager.NextPalette();
                        break;
                    case 2:
                        // The step down wraps 0 to 4, and 4 is then replaced by screen height over
                        // design height, so scale 1 becomes that full-height ratio while scale 3
                        // becomes 2.
                        Globals.ScaleFactor--;
                        if (Globals.ScaleFactor == 0) Globals.ScaleFactor = 4;

                        if (Globals.ScaleFactor == 4) Globals.ScaleFactor = Globals.ScreenSize.Y / Globals.DesignResolution.Y;

                        Globals.RenderWindow = new Rectangle(0, 0, (int)(Globals.DesignResolution.X * Globals.ScaleFactor), (int)(Globals.DesignResolution.Y * Globals.ScaleFactor));
                        // Centers the window: with a screen width of 1280 and a window width of
                        // 960, X is (1280 − 960) / 2 = 160.
                        Globals.RenderWindow.X = ((int)Globals.ScreenSize.X - Globals.RenderWindow.Width) / 2;
                        Globals.RenderWindow.Y = ((int)Globals.ScreenSize.Y - Globals.RenderWindow.Height) / 2;
                        // Values above 3 are stored as 4 after the window is sized, so the next
                        // press steps from 4 to 3.
                        if (Globals.ScaleFactor > 3) Globals.ScaleFactor = 4;
                        break;
                }
            }

            if (InputManager.Once_Select()) Globals.Exit = true;

            ScreenFramesElapsed++;
        }

        public override void Draw()
        {
            Globals.game.GraphicsDevice.Clear(Color.Black);
            Menu.Draw();
            Globals.spriteBatch.DrawString(Globals.English, "2013", TextPos, Color.White);
        }
    }
}
