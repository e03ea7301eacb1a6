/*
 * Turns text commands into engine input, one line at a time. Main loads the menu through Start and
 * then hands each line of standard input to Run until input ends. Run picks the command by its
 * first word, changes keys, mouse, buttons or sliders, and advances the engine a frame after most
 * changes so the scripts react before the next command. Objects are looked up by name among active
 * ones, and mouse targets are converted to screen pixels first. A missing word or a malformed
 * number gives a message, not an exception.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/* The start: the host's part for the game. It registers the scenes, loads MainMenuScene, steps frames at 1/60 s
 * and turns the commands typed on standard input into input (see the README). */
public static class Program
{
    const float Frame = 1f / 60;

    public static void Main()
    {
        // The first Step wakes and starts the menu's objects, since objects built while a scene
        // loads get no Awake until a frame runs.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line, Console.Out);
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.Load("MainMenuScene");
        Engine.Step(Frame);
    }

    public static void Run(string line, TextWriter output)
    {
        // Runs of spaces count as one separator, so a blank or all-space line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // A command missing a word throws IndexOutOfRangeException and a malformed number throws
        // FormatException; both are reported below, while any other exception still escapes Run.
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Seconds become whole frames by rounding: wait 1 gives 60 frames, wait 0.01
                    // gives 0.6, rounded to 1, and wait 0.005 or a negative time gives none.
                    for (int i = (int)Math.Round(Number(words[1]) / Frame); i > 0; i--)
                        Engine.Step(Frame);
                    break;
                case "key":
                    // Key names must match KeyCode members with exact case; a numeric word also
                    // parses, as Enum.TryParse allows.
                    if (!Enum.TryParse(words[1], out KeyCode key))
                        output.WriteLine("unknown key: " + words[1]);
                    else
                    {
                        Input.PressKey(key);
                        Engine.Step(Frame);
                    }
                    break;
                case "click":
                    if (MoveTo(words[1], output))
                    {
                        // A click costs three frames: the move lets the engine find the hovered
                        // object, then the press and the release each get a frame, giving it
                        // OnMouseDown and then OnMouseUp.
                        Press(true);
                        Press(false);
                    }
                    break;
                case "drag":
                    if (MoveTo(words[1], output) && Target(words[2], output) is Vector3 to)
                    {
                        Press(true);
                        Vector3 from = Input.mousePosition;
                        // Steps are at most 6 pixels long: a 100-pixel drag takes ceil(16.7) = 17
                        // moves, the last landing exactly on the target, while a zero-length drag
                        // makes none and just presses and releases.
                        int steps = (int)Math.Ceiling((to - from).magnitude / 6);
                        for (int i = 1; i <= steps; i++)
                            Move(from + (to - from) * ((float)i / steps));
                        Press(false);
                    }
                    break;
                case "mouse":
                    Move(new Vector3(Number(words[1]), Number(words[2])));
                    break;
                case "down":
                case "up":
                    Press(words[0] == "down");
                    break;
                case "button":
                    if (Named<Button>(words[1], output) is Button button)
                    {
                        button.Click();
                        Engine.Step(Frame);
                    }
                    break;
                case "slide":
                    if (Named<Slider>(words[1], output) is Slider slider)
                    {
                        slider.value = Number(words[2]);
                        Engine.Step(Frame);
                    }
                    break;
                case "show":
                    // Only enabled Text on active objects is listed, one line each, since newlines
                    // become spaces.
                    foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
                        output.WriteLine(text.name + ": " + text.text.Replace("\n", " "));
                    foreach (var audio in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying))
                        output.WriteLine("playing " + audio.clip.name + " on " + audio.name + ", volume " + audio.volume);
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            output.WriteLine("incomplete command: " + line);
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // The first active component of that type on an object of that name.
    static T Named<T>(string name, TextWriter output) where T : Component
    {
        var found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
        if (found == null)
            output.WriteLine("no active " + typeof(T).Name.ToLower() + ": " + name);
        return found;
    }

    // An object's place on the screen: UI objects are placed in pixels, the others through the camera.
    static Vector3? Target(string name, TextWriter output)
    {
        var obj = GameObject.Find(name);
        if (obj == null)
            output.WriteLine("no active object: " + name);
        else if (obj.transform is RectTransform)
            return obj.transform.position;
        else
            return Camera.main.WorldToScreenPoint(obj.transform.position);
        return null;
    }

    static bool MoveTo(string name, TextWriter output)
    {
        if (!(Target(name, output) is Vector3 point))
            return false;
        Move(point);
        return true;
    }

    static void Move(Vector3 point)
    {
        Input.mousePosition = new Vector3(point.x, point.y);
        // Each move takes a frame so that hover enter and exit messages come before any press at
        // the new point.
        Engine.Step(Frame);
    }

    static void Press(bool down)
    {
        Input.SetMouseButton(down);
        Engine.Step(Frame);
    }
}
