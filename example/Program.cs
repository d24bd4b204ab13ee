// The start: plays the engine's part for the game's scripts. It builds the scenes, loads MainMenu,
// runs frames and feeds the commands of the README (from the arguments, else one line at a time).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // When the variable is unset or not an integer, TryParse fails and the random state is
        // left unseeded.
        if (int.TryParse(Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED"), out int seed)) UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Host.Start();
        // Arguments run as one command list and then the program ends. Otherwise each input line
        // is its own list, until input ends or a line quits.
        if (args.Length > 0) { Run(args); return; }
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) return;
    }

    // Runs the commands; answers false once the app has quit.
    public static bool Run(IList<string> words)
    {
        for (int i = 0; i < words.Count; i++)
        {
            // A command's argument is the next word, or "" at the end. Commands that use the
            // argument step i past it so it is not read as a command.
            string command = words[i], arg = i + 1 < words.Count ? words[i + 1] : "";
            switch (command)
            {
                case "wait": Host.Play(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); i++; break;
                // Any argument other than "left" means right. A tap starts and ends at 0.25 or
                // 0.75 of the width. A swipe left runs from 0.75 to 0.25, which on an 800-wide
                // screen is x 600 to 200.
                case "tap": Drag(arg == "left" ? 0.25f : 0.75f, arg == "left" ? 0.25f : 0.75f); i++; break;
                case "swipe": Drag(arg == "left" ? 0.75f : 0.25f, arg == "left" ? 0.25f : 0.75f); i++; break;
                case "press": Press(arg); i++; break;
                // The key name is parsed ignoring case, so "space" gives KeyCode.Space; an unknown
                // name makes Enum.Parse throw.
                case "key": Host.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Host.Step(); i++; break;
                case "pause": Host.Pause(true); Host.Step(); break;
                case "resume": Host.Pause(false); Host.Step(); break;
                // Quitting returns at once, so any words after quit are not run.
                case "quit": Host.Quit(); return false;
                case "screen": PrintScreen(); break;
                default: Console.WriteLine("unknown command: " + command); break;
            }
        }
        return true;
    }

    static void Drag(float fromX, float toX)
    {
        // Both points lie at half the screen height; only x differs between a tap and a swipe.
        var area = Host.Find(Scenes.TapArea);
        if (area == null) { Console.WriteLine("the tap area is not shown"); return; }
        // A finger's tap: held a tenth of a second, and as long before the next one.
        Host.TouchDown(area, new Vector2(Screen.width * fromX, Screen.height / 2f));
        Host.Play(0.1f);
        Host.TouchUp(area, new Vector2(Screen.width * toX, Screen.height / 2f));
        Host.Play(0.1f);
    }

    static void Press(string name)
    {
        var target = Host.Find(name);
        if (target == null) Console.WriteLine("nothing named " + name + " is shown");
        else Host.Press(target);
    }

    /// <summary>
    /// An x of exactly 0 counts as right.
    /// </summary>
    static string Lane(Vector3 p) => p.x < 0 ? "left" : "right";

    // A quest throw is a hit while the marker swinging on the quest object is near the middle.
    static string Marker(GameObject g) =>
        g.transform.Cast<Transform>().Where(c => c.name == "marker").Select(c => $" marker {c.localPosition.x:F1}").FirstOrDefault();

    public static void PrintScreen()
    {
        // Only objects that are active in the hierarchy are reported.
        var shown = Host.Objects.Where(g => g.activeInHierarchy).ToList();
        foreach (var g in shown)
        {
            var text = g.GetComponent<Text>();
            // Disabled or empty texts are skipped, and newlines become spaces so that each text
            // prints on one line.
            if (text != null && text.enabled && text.text.Length > 0) Console.WriteLine($"text {g.name}: {text.text.Replace('\n', ' ')}");
        }
        Console.WriteLine("panels: " + string.Join(", ", shown.Where(g => g.name.ToLower().Contains("panel") || g.name.EndsWith("Finger")).Select(g => g.name)));
        Console.WriteLine("pressable: " + string.Join(", ", shown.Where(g => g.name != Scenes.TapArea &&
            (g.GetComponent<IPointerDownHandler>() != null || g.GetComponent<Button>() != null)).Select(g => g.name)));
        var player = UnityEngine.Object.FindObjectOfType<PlayerScore>();
        // With no PlayerScore in the scene, as in MainMenu, only the UI lines print.
        if (player == null) return;
        float z = player.transform.position.z;
        // Coins and quests from the player's z to 40 ahead are listed nearest first, each at its
        // Spot. With the player at z 8, that covers z 8 to 48.
        var ahead = shown.Where(g => Scenes.IsCoinOrQuest(g)).Select(g => (g, at: Scenes.Spot(g)))
            .Where(s => s.at.z >= z && s.at.z <= z + 40f).OrderBy(s => s.at.z)
            .Select(s => $"{s.g.name.Replace("(Clone)", "")} {Lane(s.at)} z {s.at.z:F1}" + Marker(s.g));
        // The character is named by the first Animator under the player, with "(Clone)" removed;
        // with no Animator, the name prints empty.
        var character = player.GetComponentInChildren<Animator>()?.name.Replace("(Clone)", "");
        Console.WriteLine($"field: player {character} {Lane(player.transform.position)} z {z:F1}" + string.Concat(ahead.Select(a => "; " + a)));
    }
}
