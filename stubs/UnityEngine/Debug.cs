// Stand-in for Unity's Debug (the engine is not on this machine): Log prints the message with the game time.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"{Time.time,7:0.00}s  {message}");
    }
}
