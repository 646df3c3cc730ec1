/*
 * An 8x8 door tied to one entry of the session's trigger array. Update moves it into screen space,
 * and Draw paints it only while that trigger is true. Draw reuses the position from the last
 * Update, so Update should run before Draw each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelroBex
{
    public class DoorBlock
    {
        Texture2D texture;
        public Rectangle rect;
        Rectangle drawRect;
        public int TriggerIndex;

        public DoorBlock(int posX, int posY, int triggerIndex)
        {
            texture = Globals.game.Content.Load<Texture2D>("Texture\\Sprites\\DoorBlock");
            rect = new Rectangle(posX, posY, 8, 8);
            drawRect = new Rectangle(posX, posY, 8, 8);
            TriggerIndex = triggerIndex;
        }

        // Shut until its trigger is toggled.
        public bool Visible()
        {
            // TriggerIndex must be a valid index into Triggers.
            return GameData.CurrentSession.Triggers[TriggerIndex];
        }

        public void Update()
        {
            drawRect.X = rect.X - (int)Globals.Camera.X;
            drawRect.Y = rect.Y - (int)Globals.Camera.Y;
        }

        public void Draw()
        {
            if (Visible())
            {
                Globals.spriteBatch.Draw(texture, drawRect, Color.White);
            }
        }
    }
}
