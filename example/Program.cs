// The host: registers every scene, loads the first one (Initialize, or the one named on the command
// line), runs a frame, then runs one command a line from standard input and prints what the last
// frame showed.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// A trailing N is a repeat count of at least 1, and it is 1 when left out.
    /// </summary>
    const string Usage = "commands: frames [N] | click NAME [N] | touch X Y [N] | mouse X Y [down|up] | quit";

    public static void Main(string[] args)
    {
        Scenes.RegisterAll();
        Engine.Start(args.Length > 0 ? args[0] : "Initialize");
        Engine.Frame();
        Print();
        string line;
        // Quitted ends the loop once a script quits the application, and a null line means
        // standard input has closed.
        while (!Engine.Quitted && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            if (Run(line)) Print();
            else Console.WriteLine(Usage);
        }
    }

    // Runs one command; false when it is not one.
    public static bool Run(string line)
    {
        // RemoveEmptyEntries lets runs of spaces separate words, so a blank line gives no words
        // and is rejected.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return false;
        int n, x, y;
        switch (words[0])
        {
            case "frames":
                if (words.Length > 2 || !Count(words, 1, out n)) return false;
                for (int i = 0; i < n; i++) Engine.Frame();
                return true;
            case "click":
                if (words.Length < 2) return false;
                int last = words.Length - 1;
                // The last word is a count only when there are at least three words and it parses.
                // "click Start Game 3" clicks the third control named "Start Game". "click 2" has
                // too few words, so it clicks a control named 2 once, and last moves one past the
                // end so Take keeps every name word.
                if (last < 2 || !int.TryParse(words[last], out n)) { n = 1; last++; }
                if (n < 1) return false;
                Engine.Click(string.Join(" ", words.Skip(1).Take(last - 1)), n);
                Engine.Frame();
                return true;
            case "touch":
                if (words.Length < 3 || words.Length > 4 || !int.TryParse(words[1], out x) || !int.TryParse(words[2], out y) || !Count(words, 3, out n)) return false;
                // Each frame holds one touch at the same point: it has phase Began in the first
                // frame and Stationary after. The list is emptied at the end so the touch ends.
                for (int i = 0; i < n; i++)
                {
                    Engine.Touches.Clear();
                    Engine.Touches.Add(new Touch { position = new Vector2(x, y), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
                    Engine.Frame();
                }
                Engine.Touches.Clear();
                return true;
            case "mouse":
                if (words.Length < 3 || words.Length > 4 || !int.TryParse(words[1], out x) || !int.TryParse(words[2], out y)) return false;
                if (words.Length == 4 && words[3] != "down" && words[3] != "up") return false;
                // Without down or up the button state is kept, so a move made while it is held
                // acts as a drag.
                Engine.MousePosition = new Vector3(x, y, 0);
                if (words.Length == 4) Engine.MouseDown = words[3] == "down";
                Engine.Frame();
                return true;
        }
        return false;
    }

    static bool Count(string[] words, int index, out int n)
    {
        n = 1;
        // With no word at index the count stays 1. A word that does not parse, or is below 1,
        // makes the command invalid.
        return words.Length <= index || (int.TryParse(words[index], out n) && n >= 1);
    }

    // The scene and time, the GUI controls, the enabled GUITextures, the targets and the UILabels.
    public static void Print()
    {
        Console.WriteLine("== " + Engine.DrawnLevel + "  t=" + Time.time.ToString("F2"));
        // A level asked for during the frame replaces the scene only at the frame's end, so the
        // controls listed belong to DrawnLevel.
        if (Application.loadedLevelName != Engine.DrawnLevel) Console.WriteLine("  (" + Application.loadedLevelName + " loaded at the end of this frame)");
        foreach (DrawnControl c in Engine.Drawn)
        {
            string text = c.Kind + (c.Selected ? " [selected]" : "") + " \"" + c.Text + "\"";
            if (c.Style != null) text += " style=" + c.Style;
            if (c.Rect != null) text += " rect=" + c.Rect;
            if (c.Kind == "DrawTexture") text += " rotation=" + c.Rotation.ToString("F1");
            Console.WriteLine("  " + text);
        }
        foreach (GUITexture t in UnityEngine.Object.FindObjectsOfType<GUITexture>().Where(t => t.enabled))
            Console.WriteLine("  GUITexture " + t.name + (t.texture != null ? " texture=" + t.texture.name : "") + " color=" + t.color);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.tag == "Target"))
            Console.WriteLine("  Target " + t.name + " at " + t.position);
        foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
            Console.WriteLine("  UILabel " + l.name + " \"" + l.text + "\" color=" + l.color);
    }
}
