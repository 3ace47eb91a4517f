using System;
using UnityEngine;

/// <summary>
/// The start: loads "Main menu", then runs one typed command a line and prints the state after it,
/// until the input ends or the game calls Application.Quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Game_host.start();
        Console.WriteLine(Game_host.state());
        string line;
        while (!Application.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string report = Game_host.run(line);
            if (report != null)
                Console.WriteLine(report);
            Console.WriteLine(Game_host.state());
        }
        if (Application.QuitCalled)
            Console.WriteLine("Application.Quit called: the game closes");
    }
}
