/*
 * Holds the one shared Session whose volume values the audio classes read.
 */
using System.IO.IsolatedStorage;

namespace BelroBex
{
    public static class GameData
    {
        public static Session CurrentSession = new Session();
    }
}
