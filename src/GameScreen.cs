/*
 * Base class for screens. Three flags decide whether ScreenManager updates or draws a screen, and
 * LastScreen links a screen to the one it came from, so that ReturnToLastScreen can go back to it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BelroBex
{
    public class GameScreen
    {
        public GameScreen LastScreen;
        public bool IsActive;
        public bool IsDrawing;
        public bool IsUpdating;
        public int ScreenFramesElapsed;
        /// <summary>
        /// This value is copied from Globals when the screen is constructed, so Globals.spriteBatch
        /// must be set before any screen is created.
        /// </summary>
        public SpriteBatch spriteBatch = Globals.spriteBatch;

        public void Deactivate()
        {
            IsActive = false;
            IsDrawing = false;
            IsUpdating = false;
        }

        public void Suspend()
        {
            IsActive = true;
            IsDrawing = true;
            IsUpdating = false;
        }

        public void Activate()
        {
            ScreenFramesElapsed = 0;
            IsActive = true;
            IsDrawing = true;
            IsUpdating = true;

            // Runs the subclass Update once straight away, right after the frame counter is reset.
            Update();
        }

        public void MoveToFront()
        {
            for (int i = 0; i < ScreenManager.ScreenList.Count; i++)
            {
                if (ScreenManager.ScreenList[i] == this)
                {
                    ScreenManager.ScreenList.RemoveAt(i);
                }
            }
            // Appending puts the screen last in ScreenList, so ScreenManager updates and draws it
            // after all the others.
            ScreenManager.ScreenList.Add(this);
        }

        public void FadeTo(GameScreen GoToScreen)
        {
            GoToScreen.LastScreen = this;
            ScreenManager.faderScreen.FadeTo(this, GoToScreen);
        }

        public void Overlay(GameScreen GoToScreen)
        {
            GoToScreen.LastScreen = this;
            GoToScreen.Activate();
            GoToScreen.MoveToFront();
            // IsDrawing stays true, so this screen keeps being drawn beneath the overlay while it
            // is not being updated.
            IsActive = false;
        }

        public void ReturnToLastScreen()
        {
            Deactivate();
            LastScreen.MoveToFront();
            LastScreen.Activate();
        }

        public virtual void Update()
        {

        }

        public virtual void Draw()
        {

        }
    }
}
