// Stand-in for the Unity player: starts the game in the scene "Menu" and runs it by typed commands.
using System;
using UnityEngine;

namespace ConsolePlayer
{
    public static class Program
    {
        public static void Main()
        {
            Commands.Boot();
            string line;
            while (!Engine.quit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                    break;
                foreach (string output in Commands.Run(line))
                    Console.WriteLine(output);
            }
        }
    }
}
