// The start: loads a scene (Home when none is named), runs frames and reads commands, one a line,
// from standard input until it ends or `quit`. See README.md for the commands.
using System;
using System.IO;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new GameHost(Directory.GetCurrentDirectory());
            host.Start(args.Length > 0 ? args[0] : "Home");
            string line;
            while (!host.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                var output = line.Trim().Length > 0 ? host.Run(line) : string.Empty;
                if (output.Length > 0)
                {
                    Console.WriteLine(output);
                }
            }
        }
    }
}
