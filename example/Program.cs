// The start: plays the engine's part for the game's scripts. It registers the scenes, loads MainMenu,
// then reads one command a line from standard input (see Commands).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Echo = true;
        Scenes.Register();
        Host.LoadFirstScene("MainMenu");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Commands.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }
}
