// The start: Unity would load a scene and call the game's scripts; this console program does that host part.
//   dotnet run --project example -- [SCENE] [SCRIPT]
// SCRIPT is a file of commands, one a line ('#' starts a comment); without it they are read from standard input:
//   frames N          runs N frames (60 a second)
//   down NAME, up NAME holds or releases a key (a KeyCode name) or a gamepad button (any other name)
//   tap NAME          down, one frame, up, one frame
//   axis NAME VALUE   sets a gamepad axis
//   print             prints a snapshot
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        TextReader commands = args.Length > 1 ? File.OpenText(args[1]) : Console.In;
        Host.Start(args.Length > 0 ? args[0] : "MainMenuScreen");

        string line;
        while (!Host.quit && (line = commands.ReadLine()) != null)
        {
            string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;

            switch (words[0])
            {
                case "frames": Host.RunFrames(int.Parse(words[1])); break;
                case "down": Host.Press(words[1]); break;
                case "up": Host.Release(words[1]); break;
                case "tap":
                    Host.Press(words[1]);
                    Host.RunFrames(1);
                    Host.Release(words[1]);
                    Host.RunFrames(1);
                    break;
                case "axis": Host.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "print": PrintSnapshot(); break;
                default: Console.WriteLine("unknown command: " + line.Trim()); break;
            }
        }
        return Host.errors == 0 ? 0 : 1;
    }

    static void PrintSnapshot()
    {
        TextWriter o = Host.output;
        o.WriteLine("--- scene " + Host.scene + ", frame " + Host.frame + ", timeScale " + Time.timeScale.ToString("0.00", CultureInfo.InvariantCulture));
        foreach (Character c in UnityEngine.Object.FindObjectsOfType<Character>())
            o.WriteLine("character " + c.name + " [" + c.tag + "] " + c.stats.faction + " " + c.stateMachine.CurrentState.StateType
                + " health " + c.stats.health.ToString("0.0", CultureInfo.InvariantCulture) + " at " + c.transform.position
                + " " + (c.controller is CharacterCommander_Player ? c.controller.ToString() : c.controller.GetType().Name));
        foreach (Item i in UnityEngine.Object.FindObjectsOfType<Item>())
            o.WriteLine("item " + i.name + " at " + i.transform.position + (i.grabberCharacter != null ? " held by " + i.grabberCharacter.name : ""));
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.text != string.Empty))
            o.WriteLine("text " + t.name + ": " + t.text.Replace("\n", " "));
        foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
            o.WriteLine("camera " + c.name + " at " + c.transform.position + " size " + c.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture));
        Dialogueview dialogue = UnityEngine.Object.FindObjectOfType<Dialogueview>();
        if (dialogue != null)
            o.WriteLine("dialogue " + dialogue.status + " sentence " + dialogue.currentSentence);
    }
}
