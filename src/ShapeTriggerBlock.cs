/*
 * Marks an 8x8 region in world coordinates that carries a shape index. The player reads rect and
 * TriggerIndex to pick a shape and to match trigger blocks, while Update keeps drawRect at the
 * camera-relative position.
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
    public class ShapeTriggerBlock
    {
        public Rectangle rect;
        Rectangle drawRect;
        public int TriggerIndex;

        public ShapeTriggerBlock(int posX, int posY, int triggerIndex)
        {
            rect = new Rectangle(posX, posY, 8, 8);
            drawRect = new Rectangle(posX, posY, 8, 8);
            System.Console.WriteLine("X " + rect.X + " Y " + rect.Y);
            TriggerIndex = triggerIndex;
        }

        public void Update()
        {
            drawRect.X = rect.X - (int)Globals.Camera.X;
            drawRect.Y = rect.Y - (int)Globals.Camera.Y;
        }

       
    }
}
