using System;
using UnityEngine;

/// <summary>
/// Starts the game and reads the player's commands from standard input, one a line; the end of
/// input ends the game as quit does.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Scene.Execute(line, Console.Out)) return;
        }
        EngineLoop.Quit();
    }
}
