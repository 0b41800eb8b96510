// Does the engine's part of starting the game: registers the level builders, loads the title and
// runs frames of 0.02 s from commands typed on standard input, printing what each one led to.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
    public const float FrameTime = 0.02f;

    /// <summary>
    /// Loads the title and runs one frame before the first report, so the screen already holds what
    /// the title's first OnGUI drew.
    /// </summary>
    public static void Main() {
        Levels.Register();
        Engine.Load(0);
        Run(null, 0, 1);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            // Skips blank lines and lines whose second word is not a whole number. For example,
            // "left 10" runs ten frames, a bare command runs one, and any words after the second
            // are ignored.
            if (words.Length == 0 || (words.Length > 1 && !int.TryParse(words[1], out frames))) {
                continue;
            }
            // Cleared for each command, so "heard" lists only the sounds from that command's
            // frames.
            Engine.Heard.Clear();
            switch (words[0]) {
                case "left": Run("Horizontal", -1, frames); break;
                case "right": Run("Horizontal", 1, frames); break;
                case "up": Run("Vertical", 1, frames); break;
                case "down": Run("Vertical", -1, frames); break;
                case "wait": Run(null, 0, frames); break;
                // Enter is held for one frame and released in the next. Input.GetButtonUp reports
                // it in that second frame, because Engine remembers the buttons held in the frame
                // before.
                case "enter": Run("Enter", 1, 1); Run(null, 0, 1); break;
                default:
                    Console.WriteLine("commands: left, right, up, down [frames], wait frames, enter");
                    continue;
            }
            Print();
        }
    }

    // Holds the button, if any, at the axis value for that many frames, then lets it go.
    public static void Run(string button, float axis, int frames) {
        // Clearing both before and after keeps a button from one command from carrying into the
        // next.
        Engine.Held.Clear();
        if (button != null) {
            Engine.Held[button] = axis;
        }
        for (int i = 0; i < frames; i++) {
            Engine.Frame(FrameTime);
        }
        Engine.Held.Clear();
    }

    static void Print() {
        Console.WriteLine(FormattableString.Invariant($"level {Engine.Level} at {Engine.LevelTime:0.00} s"));
        Console.WriteLine("screen: " + string.Join(" | ", Engine.Shown.Select(shown => shown.text)));
        Console.WriteLine("heard: " + string.Join(", ", Engine.Heard));
        GameObject hero = GameObject.FindGameObjectWithTag("Hero");
        Console.WriteLine("hero: " + (hero == null ? "none" : hero.transform.position.ToString()));
        Console.WriteLine("objects:");
        foreach (IGrouping<string, GameObject> group in Engine.Objects.GroupBy(go => go.name)) {
            // Crowd clones are only counted, since there are many; every other name lists its
            // positions.
            if (group.Key == "Unit(Clone)") {
                Console.WriteLine("  " + group.Key + " x " + group.Count());
            } else {
                Console.WriteLine("  " + group.Key + " " + string.Join(" ", group.Select(go => go.transform.position)));
            }
        }
        Console.WriteLine();
    }
}
