/*
 * An 8x8 marker at a fixed world position, drawn each frame at that position minus the camera
 * offset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelroBex
{
    public class ContinuePoint
    {
        Texture2D texture;
        public Rectangle rect;
        Rectangle drawRect;

        public ContinuePoint(int posX, int posY)
        {
            texture = Globals.game.Content.Load<Texture2D>("Texture\\Sprites\\ContinuePoint");
            rect = new Rectangle(posX, posY, 8, 8);
            drawRect = new Rectangle(posX, posY, 8, 8);
        }

        public void Draw()
        {
            // The camera is cast to int, which truncates, so a camera X of 12.7 shifts the sprite
            // left by 12 pixels.
            drawRect.X = rect.X - (int)Globals.Camera.X;
            drawRect.Y = rect.Y - (int)Globals.Camera.Y;
            Globals.spriteBatch.Draw(texture, drawRect, Color.White);
        }
    }
}
