using System;
using UnityEngine;

/// <summary>Boots the game to its first screen, reads commands, one a line, and pauses it as it closes.</summary>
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
        // A phone pauses the app before it closes.
        UnityPlayer.SendApplicationPause(true);
    }
}
