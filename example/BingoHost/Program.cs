using System;

namespace BingoHost
{
    // The console host: builds the scenes, starts on land selection, then runs one command a line.
    public static class Program
    {
        public static void Main()
        {
            Scenes.RegisterAll();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line.Trim());
                Console.Write(Commands.Run(line));
            }
        }
    }
}
