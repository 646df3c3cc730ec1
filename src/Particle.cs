/*
 * A 2x2 dot that is drawn for a set number of frames and then stops drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelroBex
{
    public class Particle
    {
        Texture2D texture;
        Rectangle rect;
        public int LifeRemaining;

        public Particle(int posX, int posY, int life)
        {
            texture = Globals.game.Content.Load<Texture2D>("Texture\\Sprites\\Particle");
            rect = new Rectangle(posX, posY, 2, 2);
            LifeRemaining = life;
        }

        public void Draw()
        {
            if (LifeRemaining > 0)
            {
                Globals.spriteBatch.Draw(texture, new Rectangle(rect.X - (int)Globals.Camera.X, rect.Y - (int)Globals.Camera.Y, 2, 2), Color.White);
                // Counting down inside Draw ties the lifetime to drawn frames: a life of 3 is
                // shown three times, and then LifeRemaining stays at 0.
                LifeRemaining--;
            }
        }
    }
}
