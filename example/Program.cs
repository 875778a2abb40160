using System;
using UnityEngine;

namespace Example
{
    // Starts the game and reads the player's devices from standard input, one command a line.
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host.Start();
            Engine.Print("Captain Stent. Commands: scene NAME, wait SECONDS, key space down|up, tap down|up, click LABEL, pinch in|out, show");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try { Host.Command(line); }
                catch (Exception e) { Engine.Print("[error] " + e); }
            }
        }
    }
}
