/*
 * An 8x8 hazard tile whose texture is chosen by number. The player tests overlap against rect, and
 * Draw places it on screen relative to the camera.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BelroBex
{
    public class SpikeBlock
    {
        Texture2D texture;
        public Rectangle rect;
        Rectangle drawRect;

        public SpikeBlock(int posX, int posY, int number)
        {
            texture = Globals.game.Content.Load<Texture2D>("Texture\\Sprites\\SpikeBlock_" + number);
            rect = new Rectangle(posX, posY, 8, 8);
            drawRect = new Rectangle(posX, posY, 8, 8);
        }

    

        /// <summary>
        /// Recomputes the camera offset on each draw, so the block needs no separate Update.
        /// </summary>
        public void Draw()
        {
            drawRect.X = rect.X - (int)Globals.Camera.X;
            drawRect.Y = rect.Y - (int)Globals.Camera.Y;
            Globals.spriteBatch.Draw(texture, drawRect, Color.White);
        }
    }

}
