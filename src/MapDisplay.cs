using Microsoft.Xna.Framework;

namespace BelroBex
{
    // The 8x8 map of the screens visited so far, shown over the level while play pauses.
    public class MapDisplay
    {
        public bool Active;
        int framesElapsed;

        // Start is its only key: each press opens or closes it.
        public void Activate()
        {
            Active = !Active;
        }

        public void Draw()
        {
            if (Active)
            {
                Globals.spriteBatch.Draw(Globals.Black, new Rectangle(20, 20, 120, 104), Color.White);
                for (int x = 0; x < 8; x++)
                {
                    for (int y = 0; y < 8; y++)
                    {
                        bool current = x == ScreenManager.platformerScreen.PlayerScreenX() && y == ScreenManager.platformerScreen.PlayerScreenY();
                        if (current && framesElapsed % 32 < 16)
                        {
                            Globals.spriteBatch.Draw(Globals.White, new Rectangle(24 + 14 * x, 24 + 12 * y, 12, 10), new Color(117, 117, 117));
                        }
                        else if (GameData.CurrentSession.MapFog[x, y])
                        {
                            Globals.spriteBatch.Draw(Globals.White, new Rectangle(24 + 14 * x, 24 + 12 * y, 12, 10), Color.White);
                        }
                    }
                }
                framesElapsed++;
            }
        }
    }
}
