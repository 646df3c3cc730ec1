namespace BelroBex
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (GameSelnera_Game game = new GameSelnera_Game())
            {
                game.Run();
            }
        }
    }
#endif
}
