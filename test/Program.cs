/*
 * Prints the current domain's friendly name, then the arguments joined by spaces.
 */
using System;


namespace test {
    class Program {
        static void Main(string[] args) {
            Console.WriteLine("{0}: {1}", AppDomain.CurrentDomain.FriendlyName, string.Join(" ", args));
        }
    }
}
