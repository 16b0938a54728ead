// The start: plays the Unity host's part for the game. It loads scene "main", runs frames and reads one
// command a line from standard input (show, click, drag, type, wait, quit).
using System;

namespace Player
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new Host(Console.Out);
            host.Start();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                host.Execute(line);
            }
            // like a game window that stays open a moment, this lets LogReport's thread deliver what is queued
            System.Threading.Thread.Sleep(1000);
        }
    }
}
