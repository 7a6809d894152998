// Stand-in for the game client, which can't be had here. Built as main.exe: it prints that it
// started and keeps running until it is killed, as a client window stays open until closed.
using System;
using System.Threading;

namespace GameClient
{
    public static class Program
    {
        public static void Main()
        {
            Console.WriteLine("Cliente de juego (stand-in) iniciado, pid " + System.Diagnostics.Process.GetCurrentProcess().Id);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
