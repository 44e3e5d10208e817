using System;

/// <summary>Boots the game to its first screen, then reads commands, one a line.</summary>
public static class Program
{
    public static void Main()
    {
        Host.Boot();
        Host.Wait(3.5f);
        Console.WriteLine(Host.HELP);
        Console.Write(Host.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Run(line)) break;
        }
    }
}
