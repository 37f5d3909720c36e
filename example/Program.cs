using System;
using UnityEngine;

// The host: builds the game's scene and plays it from commands, one a line on standard input.
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.FilePath = "PlayerPrefs.txt";
        Host.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}
