/*
 * An 8x8 switch tile tied to the session flag at TriggerIndex. The player calls Toggle when its
 * head stands on the tile in the matching shape. Update keeps drawRect camera-relative, and Draw
 * shows the block only while its flag is still true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;

namespace BelroBex
{
    public class TriggerBlock
    {
        Texture2D texture;
        public Rectangle rect;
        Rectangle drawRect;

        public int TriggerIndex;

        public TriggerBlock(int posX, int posY, int triggerIndex)
        {
            texture = Globals.game.Content.Load<Texture2D>("Texture\\Sprites\\TriggerBlock");
            rect = new Rectangle(posX, posY, 8, 8);
            drawRect = new Rectangle(posX, posY, 8, 8);
            System.Console.WriteLine("X " + rect.X + " Y " + rect.Y);
            TriggerIndex = triggerIndex;
        }

        /// <summary>
        /// Sets the flag to false instead of flipping it, so repeated calls leave it false.
        /// </summary>
        public void Toggle()
        {
            GameData.CurrentSession.Triggers[TriggerIndex] = false;
        }


        public void Update()
        {
            drawRect.X = rect.X - (int)Globals.Camera.X;
            drawRect.Y = rect.Y - (int)Globals.Camera.Y;
        }

        public void Draw()
        {
            // Blinks the block: it is drawn during the first 4 of every 8 screen frames.
            if (ScreenManager.platformerScreen.ScreenFramesElapsed % 8 < 4)
            {
                if (GameData.CurrentSession.Triggers[TriggerIndex])
                {
                    Globals.spriteBatch.Draw(texture, drawRect, Color.White);
                }
            }
        }
    }

}
