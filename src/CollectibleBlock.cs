/*
 * A numbered 8x8 pickup drawn against the camera, its sprite picked by number.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelroBex
{
    public class CollectibleBlock
    {
        Texture2D texture;
        public Rectangle rect;
        Rectangle drawRect;
        public int Number;
        public int framesElapsed;

        public CollectibleBlock(int posX, int posY, int number)
        {
            texture = Globals.game.Content.Load<Texture2D>("Texture\\Sprites\\CollectibleBlock_" + number);
            rect = new Rectangle(posX, posY, 8, 8);
            drawRect = new Rectangle(posX, posY, 8, 8);
            Number = number;
        }

        // Bobs a pixel up and down, each from its own starting frame.
        public void Draw()
        {
            // Counting here means the bob advances only on frames the block is actually drawn.
            framesElapsed++;
            drawRect.X = rect.X - (int)Globals.Camera.X;
            // framesElapsed / 16 % 2 is 0 for frames 0-15 and 1 for frames 16-31, so the sprite
            // sits one pixel higher for the second half of every 32 frames.
            drawRect.Y = rect.Y - (int)Globals.Camera.Y - (framesElapsed / 16 % 2);
            Globals.spriteBatch.Draw(texture, drawRect, Color.White);
        }
    }
}
