// The host's part of running the game, as the Unity player does it: load the first scene (Login),
// then read commands from stdin, one a line; after each, run a frame and print the screen (the
// stand-in renderer) and what was logged. PLAYERPREFS names the save file.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Printed once at startup and again for any unknown command, which then skips both the frame
    /// and Show.
    /// </summary>
    const string Help = "commands: click PATH | type PATH TEXT | scroll PATH VALUE | press PATH | move DX DY | release | frames N | wait S | screen | quit";

    /// <summary>
    /// Count of Host.Log entries already printed; Show advances it so each entry prints exactly
    /// once.
    /// </summary>
    static int s_Logged;

    static void Main()
    {
        // The first scene gets one frame before the first Show, so the initial screen and log
        // reflect that frame.
        Host.LoadScene("Login");
        Host.Frame();
        Show();
        Console.WriteLine(Help);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // A limit of three words keeps any spaces in the last argument, e.g. "type Login/Name
            // Ann Lee" gives words[2] = "Ann Lee".
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string command = words[0];
            if (command == "quit") break;
            try
            {
                bool frame = true;
                switch (command)
                {
                    case "click":
                        // When a click fails, a string from BlockedBy names what lies over the
                        // target; anything else is reported as not interactable.
                        if (!Host.Click(words[1]))
                            Console.WriteLine(Host.BlockedBy(words[1]) is string over ? "(blocked by " + over + ")" : "(not interactable)");
                        break;
                    case "type":
                        Host.Type(words[1], words.Length > 2 ? words[2] : "");
                        break;
                    case "scroll":
                        Host.Scroll(words[1], Number(words[2]));
                        break;
                    case "press":
                        Host.Press(words[1]);
                        break;
                    case "move":
                        // The line is split again without the limit so that d[1] and d[2] are DX
                        // and DY.
                        string[] d = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        Host.Move(Number(d[1]), Number(d[2]));
                        break;
                    case "release":
                        Host.Release();
                        break;
                    case "frames":
                        // frames runs its own N frames, so the usual single frame after the
                        // command is skipped.
                        Host.Frames((int)Number(words[1]));
                        frame = false;
                        break;
                    case "wait":
                        // S is in seconds, e.g. "wait 0.5" sleeps 500 ms; one frame still runs
                        // afterwards.
                        Thread.Sleep((int)(Number(words[1]) * 1000));
                        break;
                    case "screen":
                        // Reprints the screen and any new log lines without advancing a frame.
                        frame = false;
                        break;
                    default:
                        Console.WriteLine(Help);
                        continue;
                }
                if (frame) Host.Frame();
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                // Missing words raise IndexOutOfRangeException and bad numbers raise
                // FormatException; either message is printed, Show still runs and the loop goes
                // on.
                Console.WriteLine("(" + e.Message + ")");
            }
            Show();
        }
        // Reached on "quit" or at the end of input.
        Host.Quit();
    }

    static float Number(string s)
    {
        // The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        Console.Write(Host.Screen());
        // Prints only entries added since the last Show.
        for (; s_Logged < Host.Log.Count; s_Logged++)
            Console.WriteLine("log: " + Host.Log[s_Logged]);
    }
}
