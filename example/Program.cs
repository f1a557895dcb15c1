using System;

/// <summary>The start: builds the scenes, loads Splash and runs one command a line from standard input.</summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host();
        host.Start();
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
            host.Run(line);
    }
}
