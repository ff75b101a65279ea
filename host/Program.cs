using System;

namespace Host
{
    /// <summary>The start. The scene and frame loop are added once 002 builds.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("Planet host: the game is not in the build yet.");
            return 0;
        }
    }
}
