using System;

/// <summary>The host: plays Unity's part for the game's scripts, reading commands from standard input.</summary>
public static class Program
{
    public static void Main()
    {
        Commands.Start();
        Commands.Run(Console.In);
    }
}
