/*
 * Holds a play session's settings and progress: volumes, ability flags, high score, an 8×8 map fog
 * grid, trigger flags, collected-item flags, and the last shape and continue point. NewGame resets
 * only the progress parts and leaves the volumes, abilities and high score unchanged.
 */
using System.Collections.Generic;

namespace BelroBex
{
    public class Session
    {
        public float BGMVolume = 0.5f;
        public float SEVolume = 0.5f;
        public int BGMVolInt = 5;
        public int SEVolInt = 5;
        public bool AirDash;
        public bool TrueForm;
        public bool GravitySwap;
        public int HighScore;

        public bool[,] MapFog = new bool[8, 8];
        public List<bool> Triggers;
        public List<bool> collectibles = new List<bool>();

        public int LastShape;
        public int LastContinuePoint;

        public void NewGame()
        {
            LastShape = 0;

            // Triggers stays null until NewGame builds its eight entries, all set to true.
            Triggers = new List<bool>();
            for (int i = 0; i < 8; i++)
            {
                Triggers.Add(true);
            }

            for (int y = 0; y < 8; y++)
            {
                for (int x = 0; x < 8; x++)
                {
                    MapFog[y, x] = false;
                }
            }

            collectibles.Clear();
            for (int i = 0; i < 64; i++)
            {
                collectibles.Add(false);
            }
        }
    }
}
