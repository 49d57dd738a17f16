/*
 * Drives the game from standard input. Main builds the scene and steps one frame so Start runs,
 * then echoes each line and hands it to Run, which dispatches on the first word and steps one more
 * frame. An exception thrown by a command is printed, and the loop goes on with the next line.
 * Quit or end of input calls Application.Quit. Click and Type find their targets by component
 * among Engine.Objects, matched by name or by parent/name, and PrintScreen lists what the active
 * objects show.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the Unity player: builds the scene, runs its first frame, then reads one
/// command a line and runs a frame after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        // Runs the first frame before any command is read, so every Start has run when the first
        // line arrives.
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Echoes each command so the output shows which lines produced which results.
            Console.WriteLine("> " + line);
            try
            {
                // Run returns false only after it has called Application.Quit itself, so returning
                // here avoids a second Quit at the end of Main.
                if (!Run(line)) return;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
            }
        }
        Application.Quit();
    }

    /// <summary>
    /// Runs one command and then a frame; false after quit.
    /// </summary>
    public static bool Run(string line)
    {
        // Splits into at most three parts, so the third keeps its spaces: "type NameField Hello
        // there" gives the text "Hello there". Missing parts become empty strings.
        var words = line.Trim().Split(' ', 3);
        string argument = words.Length > 1 ? words[1] : "";
        string rest = words.Length > 2 ? words[2] : "";
        switch (words[0])
        {
            case "click": Click(argument); break;
            case "type": Type(argument, rest); break;
            // Only "key escape" is understood; any other key falls through to the usage message.
            case "key" when argument == "escape": Engine.PressKey(KeyCode.Escape); break;
            case "tap": Engine.Tap(Number(argument), Number(rest)); break;
            case "wait": Engine.Run(Number(argument)); break;
            case "pause":
                Engine.Pause(true);
                // Frames are not stepped during the real-time sleep, and the pause is lifted
                // before the frame that follows the command.
                Thread.Sleep(TimeSpan.FromSeconds(Number(argument)));
                Engine.Pause(false);
                break;
            case "remote": Engine.SetRemoteSetting(argument, rest); break;
            case "screen": PrintScreen(); break;
            case "quit": Application.Quit(); return false;
            default: Console.WriteLine("Commands: click NAME|PARENT/NAME, type NAME TEXT, key escape, tap X Y, wait SECONDS, pause SECONDS, remote KEY VALUE, screen, quit"); break;
        }
        // A frame runs after every command, even an unknown one or a refused click; an exception
        // thrown inside the switch skips this step.
        Engine.Step();
        return true;
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads the same under any locale; empty or
    /// malformed text throws FormatException, which Main prints.
    /// </summary>
    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    private static bool Named(Component c, string path)
    {
        var parts = path.Split('/');
        // With a slash only the first two parts count: "Popup/LaterButton" needs that name and a
        // parent named Popup. A plain name matches under any parent.
        return parts.Length == 1 ? c.name == path : c.name == parts[1] && c.transform.parent != null && c.transform.parent.name == parts[0];
    }

    private static void Click(string path)
    {
        var buttons = Engine.Objects.Select(o => o.GetComponent<Button>()).Where(b => b != null && Named(b, path)).ToList();
        // Among the buttons with that name, the first that is both active in the hierarchy and
        // interactable gets the click, so a hidden duplicate does not block a visible one.
        var button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.IsInteractable());
        if (button != null) button.onClick.Invoke();
        else if (buttons.Count == 0) Console.WriteLine("No button " + path);
        else Console.WriteLine("Refused: " + path + (buttons.Any(b => b.gameObject.activeInHierarchy) ? " is not interactable" : " is hidden"));
    }

    private static void Type(string name, string text)
    {
        var field = Engine.Objects.Select(o => o.GetComponent<InputField>()).FirstOrDefault(f => f != null && f.gameObject.activeInHierarchy && Named(f, name));
        if (field != null) field.text = text;
        else Console.WriteLine("No field " + name);
    }

    private static void PrintScreen()
    {
        var screens = UIScreenController.Instance;
        // While the first screen is active the line says First, whatever CurrentScreenType holds.
        Console.WriteLine("Screen: " + (screens.firstScreen.gameObject.activeSelf ? "First" : screens.CurrentScreenType.ToString()));
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var button = o.GetComponent<Button>();
            var image = o.GetComponent<Image>();
            var text = o.GetComponent<TextMeshProUGUI>();
            var slider = o.GetComponent<Slider>();
            var field = o.GetComponent<InputField>();
            var animator = o.GetComponent<Animator>();
            var sprite = o.GetComponent<SpriteRenderer>();
            // Names are printed as parent/name, the same form that Click and Type accept.
            string name = o.transform.parent != null ? o.transform.parent.name + "/" + o.name : o.name;
            string spriteName = image != null && image.sprite != null ? " [" + image.sprite.name + "]" : "";
            // An object with both a Button and an Image is listed once, as a button; its other
            // components can still add lines below.
            if (button != null) Console.WriteLine("  button " + name + spriteName + (button.IsInteractable() ? "" : " (not interactable)"));
            else if (image != null) Console.WriteLine("  image " + name + spriteName + (image.enabled ? "" : " (off)"));
            if (text != null) Console.WriteLine("  text " + name + ": " + text.text);
            // "0.#" prints at most one decimal place, so 12.34 shows as 12.3 and 40 shows as 40.
            if (slider != null) Console.WriteLine("  slider " + name + ": " + slider.value.ToString("0.#") + "/" + slider.maxValue);
            if (field != null) Console.WriteLine("  field " + name + ": " + field.text);
            if (animator != null && animator.state != null) Console.WriteLine("  animator " + name + ": " + animator.state);
            if (sprite != null && sprite.sprite != null) Console.WriteLine("  sprite " + name + ": " + sprite.sprite.name);
        }
        foreach (var drawn in Engine.Drawn) Console.WriteLine("  drew " + drawn);
    }
}
