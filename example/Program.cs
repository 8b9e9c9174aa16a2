using System;
using System.Text;
using UnityEngine;

/// <summary>
/// The host program: plays Unity's part. It starts the game at scene Login, builds each scene the game
/// loads (Scenes), runs frames at a fixed step and reads commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Commands.Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Commands.Execute(line, Console.Out))
            {
                break;
            }
        }
        return 0;
    }
}
