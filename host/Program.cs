using System;
using System.Linq;

namespace Host
{
    /// <summary>
    /// The start: dotnet run --project host [--notification]. Builds the Splash scene, which leads
    /// to Main, then reads one command a line from standard input until quit or its end.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            var session = new Session(args.Contains("--notification"));
            string line;
            while ((line = Console.ReadLine()) != null && session.Execute(line)) { }
        }
    }
}
