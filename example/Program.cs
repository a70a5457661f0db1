/*
 * Drives the game from standard input. After the arena's first frame, each line is checked and
 * turned into a Perform or Cancel on the input stub, or into a run of frames followed by a printed
 * report. A bad line never stops the loop; it is echoed with the reason. report finds what to
 * print by tag and component type, so it relies on the names Arena and Build give objects.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;

// the start: loads the arena and runs its first frame, then reads a command a line and runs frames
//   <Action> [x y]    performs an input action (Move and Aim take x y)
//   release <Action>  cancels it
//   wait <seconds>    runs frames, then tells what the HUD, the mechs and the rounds show
public static class Program
{
    static readonly string[] actions = { "Move", "Aim", "Shoot", "Boost", "ChangeWeapon", "GodMode", "ChangeLevel" };

    public static void Main()
    {
        Arena.start();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A null separator splits on any whitespace and RemoveEmptyEntries drops runs of
            // spaces, so "  Move 1  0 " gives three words.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            string error = run(words);
            if (error != null) Console.WriteLine("skipped '" + line.Trim() + "': " + error);
        }
    }

    // runs one command; what is wrong with it, or null
    static string run(string[] words)
    {
        float[] numbers = new float[words.Length];
        // numbers[0] is never read; a word that is not a number becomes NaN, and the invariant
        // culture makes 0.5 always mean a half.
        for (int i = 1; i < words.Length; i++)
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) numbers[i] = float.NaN;
        if (words[0] == "wait")
        {
            // Written as !(x >= 0) so that NaN fails too: "wait -1" and "wait soon" are both
            // refused.
            if (words.Length != 2 || !(numbers[1] >= 0)) return "wait takes a number of seconds";
            wait(numbers[1]);
            report();
            return null;
        }
        if (words[0] == "release")
        {
            if (words.Length != 2 || Array.IndexOf(actions, words[1]) < 0) return "release takes an action";
            InputAction.Cancel(words[1]);
            return null;
        }
        // Names are matched exactly, so "move" is unknown.
        if (Array.IndexOf(actions, words[0]) < 0) return "unknown command";
        if (words[0] == "Move" || words[0] == "Aim")
        {
            if (words.Length != 3 || float.IsNaN(numbers[1]) || float.IsNaN(numbers[2])) return words[0] + " takes x y";
            InputAction.Perform(words[0], new Vector2(numbers[1], numbers[2]));
        }
        else InputAction.Perform(words[0]);
        return null;
    }

    public static void wait(float seconds)
    {
        // Seconds become a rounded count of 0.02 s frames: 1 s runs 50 frames and 0.1 s runs 5.
        for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Engine.Frame();
    }

    static void report()
    {
        Console.WriteLine("t = " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        foreach (TextMeshProUGUI text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
            if (!string.IsNullOrEmpty(text.text) && shown(text.transform)) Console.WriteLine("  " + text.text);
        PlayerController player = GameObject.FindGameObjectWithTag("Player")?.GetComponent<PlayerController>();
        // Angles are rounded to whole degrees; when the tag lookup gives null, ?. leaves player
        // null and the line is skipped.
        if (player != null) Console.WriteLine("  Player at " + player.transform.position + " facing " + Math.Round(player.transform.eulerAngles.y) + ", gun at " + Math.Round(player.gunController.transform.eulerAngles.y) + ", health " + player.getCurrentHealth());
        foreach (GameObject bot in GameObject.FindGameObjectsWithTag("Bot"))
        {
            BotController controller = bot.GetComponent<BotController>();
            Console.WriteLine("  " + controller.gunController.activeWeapon.getWeaponName() + " Bot at " + bot.transform.position + ", health " + controller.getCurrentHealth());
        }
        Console.WriteLine("  rounds in flight: " + UnityEngine.Object.FindObjectsOfType<BulletController>().Length);
    }

    // not under a canvas that is off
    static bool shown(Transform t)
    {
        for (; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return false;
        return true;
    }
}
