// The host's part: starts a scene and plays the typed commands of standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        var game = new Game();
        Console.WriteLine(game.Start(args.Length > 0 ? args[0] : "TitleScene"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line.Trim());
            string screen = game.Do(line);
            if (screen == null) break;
            Console.WriteLine(screen);
        }
    }
}
