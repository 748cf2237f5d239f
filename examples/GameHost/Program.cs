/*
 * Runs the game host until it exits, then disposes it.
 */
namespace GameHost
{
    public class Program
    {
        public static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
