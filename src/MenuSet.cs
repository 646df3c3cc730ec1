/*
 * A vertical text menu. MenuSet builds MenuItem entries at fixed positions and can shift them for
 * right alignment or wider rows. It moves the selection with one-shot Up and Down input and draws
 * each entry plus a '>' cursor beside the selected one. The adjusters read the current text and
 * positions, so Text must be set before RightAlign, and each adjuster should be called only once.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace BelroBex
{
    public class MenuItem
    {
        public int ID;
        public string Text;
        public bool Selected;
        public Color TextColor;
        public Vector2 Position;
        
        public MenuItem()
        {
            ID = -1;
            Text = "Default";
            Selected = false;
            TextColor=Color.White;
        }
    }

    public class MenuSet
    {
        public MenuItem[] Entry;
        public int CurrentItem;
        public int TotalEntries;
        public int X;
        public int Y;
        public int spacing;
        bool IsRightAlign;
        public bool StaticList;

        public MenuSet(int x, int y, int Entries, Color color)
        {
            CurrentItem = 0;
            TotalEntries = Entries;
            Entry = new MenuItem[Entries];
            spacing = 12;
            // Input coordinates are multiplied by 4: MenuSet(10, 20, 3, c) places the entries at X
            // 40 and at Y 80, 92 and 104, using the default spacing of 12.
            X = 4*x;
            Y = 4*y;

            for (int i = 0; i < Entries; i++)
            {
                Entry[i] = new MenuItem();
                Entry[i].ID = i;
                Entry[i].Position.X = X;
                Entry[i].Position.Y = Y + (spacing * Entry[i].ID);
                Entry[i].TextColor = color;
            }
        }

        public void RightAlign()
        {
            for (int i = 0; i < TotalEntries; i++)
            {
                IsRightAlign = true;
                // Moves each entry left by 8 per character, so the text ends near the original X:
                // "Start" at 200 moves to 160. Each further call shifts the entries again.
                Entry[i].Position.X = Entry[i].Position.X - (8 * Entry[i].Text.Count());
            }
        }

        public void SetVerticalSpacing(int Rows)
        {
            for (int i = 0; i < TotalEntries; i++)
            {
                // Adds spacing/2 (integer 6) times Rows per ID on top of the current positions:
                // with Rows 2, this adds 12 per ID, giving 24 between entries. Each further call
                // adds again.
                Entry[i].Position.Y = Entry[i].Position.Y + (spacing / 2 * Rows * Entry[i].ID);
            }
        }

        public void Update()
        {
            if (CurrentItem >= Entry.Count())
            {
                CurrentItem = 0;
            }

            if (CurrentItem < 0)
            {
                CurrentItem = Entry.Count() - 1;
            }

            if (InputManager.Once_Up() == true)
            {
                CurrentItem--;
                if (CurrentItem == -1)
                {
                    CurrentItem = TotalEntries - 1;
                }
            }

            if (InputManager.Once_Down() == true)
            {
                CurrentItem++;
                if (CurrentItem == TotalEntries)
                {
                    CurrentItem = 0;
                }
            }
        }

        public void Draw()
        {
            foreach (MenuItem menu in Entry)
            {
                Globals.spriteBatch.DrawString(Globals.English, menu.Text, menu.Position, menu.TextColor);

                // The cursor is drawn inside the loop, so it is drawn once per entry at the same
                // spot, each time in that entry's colour.
                if (StaticList == false)
                {
                    if (IsRightAlign == true)
                    {
                        // The right-aligned position is already shifted by the text width, and
                        // another 8 per character is subtracted here: "Start" at 160 puts the
                        // cursor at 112.
                        Globals.spriteBatch.DrawString(Globals.English, ">", new Vector2(Entry[CurrentItem].Position.X - 8 - (8 * Entry[CurrentItem].Text.Count()), Entry[CurrentItem].Position.Y), menu.TextColor);
                    }
                    else
                    {
                        Globals.spriteBatch.DrawString(Globals.English, ">", new Vector2(Entry[CurrentItem].Position.X - 8, Entry[CurrentItem].Position.Y), menu.TextColor);
                    }
                }
            }
        }
    }
}
