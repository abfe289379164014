// The start: does the host's part. It builds the scenes in code, loads "menu", drives the frames and
// feeds the commands typed on standard input, one a line, until the input ends.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Boot()
    {
        Screen.SetResolution(960, 640, false);
        Scenes.Register();
        // The native plugin is polled once per frame, after that frame's scripts have set their
        // request flags.
        Engine.OnFrame = NativePlugin.Poll;
        Application.LoadLevel("menu");
        // LoadLevel only records the name, and the load takes place at the end of a frame, so this
        // frame makes the menu exist before any command is read.
        Engine.Frame();
    }

    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way under every locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static void Run(string line)
    {
        // Words are split on spaces and empty entries are dropped, so blank lines and extra spaces
        // are ignored.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "click": Engine.Press(F(w[1]), F(w[2])); Engine.Release(); break;
                case "press": Engine.Press(F(w[1]), F(w[2])); break;
                case "release": Engine.Release(); break;
                case "touch":
                    TouchPhase phase = Enum.Parse<TouchPhase>(w[1], true);
                    // The drag delta is optional and defaults to zero when only a position is
                    // given.
                    Engine.Touch(phase, new Vector2(F(w[2]), F(w[3])), w.Length > 5 ? new Vector2(F(w[4]), F(w[5])) : new Vector2(0, 0));
                    break;
                // Seconds become frames at 60 per second: "wait 0.5" runs 30 frames, while zero or
                // a negative value runs none.
                case "wait": for (int i = (int)Math.Round(F(w[1]) * 60); i > 0; i--) Engine.Frame(); break;
                case "load": Application.LoadLevel(w[1]); Engine.Frame(); break;
                case "screen": foreach (string s in Engine.ScreenLines()) Console.WriteLine(s); break;
                default: Console.WriteLine($"error: unknown command {w[0]}"); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // A missing argument, a bad number or an unknown touch phase prints this line, and
            // reading continues with the next command.
            Console.WriteLine($"error: bad command: {line}");
        }
    }
}
