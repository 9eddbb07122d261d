// The host's part, which the Unity engine plays for the game: it builds each scene (Scenes.cs), runs
// frames, and hands the scripts the player's touches and keys, read as typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Real length of each host frame; Engine.Frame scales it by Time.timeScale, so at scale 0
    /// frames still run but game time stands still.
    /// </summary>
    const float FrameTime = 1 / 60f;
    const int SwipeFrames = 6;

    public static void Main()
    {
        Engine.BuildScene = Scenes.Build;
        Application.LoadLevel("Intro Scene");
        for (string line; (line = Console.ReadLine()) != null;)
            Run(line);
    }

    /// <summary>Carries out one typed command; a line it doesn't know is answered so.</summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // A blank line, or one of only spaces, splits to no words and is skipped without a
            // reply.
            case null:
                return;
            // Rejoins the rest of the line, so load Zen Game Scene loads a name with spaces.
            case "load" when words.Length > 1:
                Application.LoadLevel(string.Join(" ", words.Skip(1)));
                return;
            case "pref" when words.Length == 3 && int.TryParse(words[2], out var value):
                PlayerPrefs.SetInt(words[1], value);
                return;
            case "wait" when Numbers(words, 1, out var seconds):
                // Rounds to whole frames without touches: wait 0.5 runs 30, and less than half a
                // frame, or a negative time, runs none.
                for (int i = (int)Math.Round(seconds[0] / FrameTime); i > 0; i--)
                    Engine.Frame(FrameTime);
                return;
            case "tap" when Numbers(words, 2, out var at):
                Engine.Frame(FrameTime, Touches(at[0], at[1]));
                return;
            case "swipe" when Numbers(words, 4, out var ends):
                for (int i = 0; i < SwipeFrames; i++)
                {
                    // f runs 0, 0.2, 0.4, 0.6, 0.8, 1, so swipe 0 0 100 0 touches x 0, 20, 40, 60,
                    // 80 and 100, ending exactly on the given end.
                    float f = i / (SwipeFrames - 1f);
                    Engine.Frame(FrameTime, Touches(ends[0] + (ends[2] - ends[0]) * f, ends[1] + (ends[3] - ends[1]) * f));
                }
                return;
            // The key is held for this frame only, since later frames pass no keys, so GetKeyDown
            // sees a single press.
            case "key" when words.Length == 2 && Enum.TryParse<KeyCode>(words[1], out var key):
                Engine.Frame(FrameTime, null, key);
                return;
            case "send" when Send(words):
                return;
            case "show":
                Show();
                return;
        }
        // Also reached when a known command's guard fails, as with tap and one number.
        Console.WriteLine("unknown command: " + line);
    }

    static bool Numbers(string[] words, int count, out float[] numbers)
    {
        numbers = new float[count];
        if (words.Length != count + 1)
            return false;
        for (int i = 0; i < count; i++)
            if (!float.TryParse(words[i + 1], out numbers[i]))
                return false;
        return true;
    }

    static Touch[] Touches(float x, float y) => new[] { new Touch { position = new Vector2(x, y) } };

    /// <summary>send OBJECT METHOD [ARG]: the object's name may have spaces; ARG is read as a bool or a number when it is one.</summary>
    static bool Send(string[] words)
    {
        // Tries the longest object name first: send Pause Button Click true tries object Pause
        // Button Click with method true, then Pause Button with method Click and argument true.
        for (int method = words.Length - 1; method >= 2; method--)
        {
            string name = string.Join(" ", words[1..method]), arg = string.Join(" ", words[(method + 1)..]);
            var target = Engine.Scene.FirstOrDefault(o => o.name == name);
            if (target == null)
                continue;
            // true or false becomes a bool, 3 an int rather than a float, 2.5 a float, other text
            // a string, and no argument null.
            object value = bool.TryParse(arg, out var flag) ? flag : int.TryParse(arg, out var whole) ? whole
                : float.TryParse(arg, out var number) ? number : arg.Length > 0 ? arg : null;
            try
            {
                target.SendMessage(words[method], value);
            }
            catch (Exception e)
            {
                // The innermost exception is the script's own, unwrapped from the reflection call;
                // a found object still returns true after an error, so no unknown-command line
                // follows.
                Console.WriteLine("error: " + e.GetBaseException().Message);
            }
            return true;
        }
        return false;
    }

    /// <summary>The scene's name, game time and time scale, then each active object with what it shows.</summary>
    static void Show()
    {
        Console.WriteLine($"scene {Application.loadedLevelName}, time {Time.time:0.00}, time scale {Time.timeScale:0.0#}");
        foreach (var o in Engine.Scene)
        {
            var look = o.renderer;
            var text = o.GetComponent<TextMesh>();
            var sprite = o.GetComponent<SpriteRenderer>();
            var emitter = o.GetComponent<ParticleEmitter>();
            var turn = o.transform.rotation.eulerAngles;
            // Missing components read as false through Object's bool conversion and add nothing;
            // line breaks in text become spaces, keeping one line per object.
            Console.WriteLine($"  {o.name} {o.transform.position}"
                + (turn.magnitude > 0 ? " turned " + turn : "")
                + (look && !look.enabled ? " hidden" : "")
                + (text ? $" \"{text.text.Replace(Environment.NewLine, " ")}\"" : "")
                + (sprite ? " sprite " + sprite.sprite?.name : "")
                + (look && look.color.a < 1 ? $" alpha {look.color.a:0.00}" : "")
                + (emitter ? emitter.emit ? " emitting" : " not emitting" : ""));
        }
    }
}
