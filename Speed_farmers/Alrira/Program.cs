/*
 * Starts the program by creating the game, running its loop, then disposing it.
 */
using Speed_farmers;

namespace Alrira
{
    internal static class Program
    {
        private static void Main()
        {
            using (var game = new Game1())
                game.Run();
        }
    }
}
