using System;

namespace GraveyardGraph
{
#if WINDOWS || XBOX
    static class Program
    {
        static Game1 game;

        internal static void RunGame()
        {
            game = new Game1();
            game.Run();
            game.Dispose();
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            RunGame();
        }
    }
#endif
}
