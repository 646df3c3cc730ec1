/*
 * An 8x8 sprite, its texture named by type, that can be slid step by step to DestinationCoord and
 * drawn relative to the camera, optionally mirrored.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelroBex
{
    public class PlayerBlock
    {
        Texture2D texture;
        public Rectangle rect;
        Rectangle drawRect;
        public Point DestinationCoord;
        public bool FlippedHorizontal;

        public PlayerBlock(int posX, int posY, string type)
        {
            texture = Globals.game.Content.Load<Texture2D>("Texture\\Sprites\\" + type);
            rect = new Rectangle(posX, posY, 8, 8);
            drawRect = new Rectangle(posX, posY, 8, 8);
        }

        public void Update()
        {
            drawRect.X = rect.X - (int)Globals.Camera.X;
            drawRect.Y = rect.Y - (int)Globals.Camera.Y;
        }

        // One pixel on each axis toward DestinationCoord.
        public void Transform()
        {
            // Math.Sign moves at most one pixel per axis per call, so going from (10, 4) toward
            // (13, 4) takes three calls, each moving X by one while Y stays put.
            rect.X += Math.Sign(DestinationCoord.X - rect.X);
            rect.Y += Math.Sign(DestinationCoord.Y - rect.Y);
        }

        public bool DoneTransforming()
        {
            // True once both axes match; after that, calling Transform leaves rect unchanged.
            return rect.X == DestinationCoord.X && rect.Y == DestinationCoord.Y;
        }

        public void Draw()
        {
            Globals.spriteBatch.Draw(texture, drawRect, null, Color.White, 0f, Vector2.Zero,
                FlippedHorizontal ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0f);
        }
    }
}
