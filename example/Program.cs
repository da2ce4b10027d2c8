// The host's part, in Unity's place: `dotnet run --project example [save folder]` starts the game
// and reads one command a line from standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "save");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Do(line)) return;
        }
    }
}
