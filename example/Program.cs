/*
 * Prints the results of two WebFetch lookups, one per command-line argument, joined by pipes.
 */
using System;

namespace TskMan
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine(string.Join(" | ", WebFetch.GetExternalIPInfo(args[0])));
            Console.WriteLine(string.Join(" | ", WebFetch.GetLatAndLong(args[1])));
        }
    }
}
