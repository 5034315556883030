// Plays the phone's part: launches HappyTap as the phone does and prints its screen, then takes
// commands from standard input, moving the phone's clock on with real time before each:
// "tap NAME" taps that element, "back" presses the Back key, an empty line prints the screen again.
using System;
using System.Diagnostics;
using Microsoft.Phone;

namespace HappyTap.Example
{
    public static class Program
    {
        public static void Main()
        {
            PhoneHost.Launch(typeof(App));
            Console.Write(PhoneHost.Screen());
            Stopwatch clock = Stopwatch.StartNew();
            string command;
            while (!PhoneHost.Closed && (command = Console.ReadLine()) != null)
            {
                PhoneHost.Advance(clock.Elapsed);
                clock.Restart();
                if (command == "")
                    Console.Write(PhoneHost.Screen());
                else if (command == "back")
                    PhoneHost.Back();
                else if (command.StartsWith("tap ") && !PhoneHost.Tap(command.Substring(4)))
                    Console.WriteLine("Nothing visible to tap is named " + command.Substring(4) + ".");
                else if (!command.StartsWith("tap "))
                    Console.WriteLine("Commands: tap NAME, back, or an empty line to show the screen.");
            }
            if (PhoneHost.Closed)
                Console.WriteLine("The app has closed.");
        }
    }
}
