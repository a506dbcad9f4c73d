using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts on the main menu, then clicks the handler named on each line of standard input and
/// prints the scene after the frame. PlayerPrefs are saved when the game quits or input ends.
/// </summary>
class Program
{
    static void Main()
    {
        Engine engine = new Engine(1);
        Print(engine);

        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (engine.Click(line.Trim()))
                Print(engine);
            else
                Console.WriteLine("No handler " + line.Trim() + " on level " + Application.loadedLevel);
        }
        PlayerPrefs.Save();
    }

    static void Print(Engine engine)
    {
        Console.WriteLine("Level " + Application.loadedLevel);
        Console.WriteLine("Active: " + string.Join(" ", engine.Objects.Values.Where(o => o.activeSelf).Select(o => o.name)));
        foreach (var text in engine.Texts)
            Console.WriteLine(text.Key + ": " + text.Value.text);
    }
}
