/*
 * Runs the simulated Unity host from text commands. Start resets the Host, optionally sets its
 * save folder, installs Scenes.Build as the scene builder and loads Login. Execute splits each
 * line into a verb, a target and a remainder. Only click, key and wait advance game time, through
 * Host.Frame and Host.Run; type and show change or read state without stepping. Show walks
 * Host.Roots depth-first and prints each active object with the first text TextOf finds on it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's commands: click, key, type, wait, show, quit. Game time runs only while a command runs.
/// </summary>
public static class Commands
{
    /// <summary>
    /// A fresh world at scene Login, with the save under dataPath when one is given.
    /// </summary>
    public static void Start(string dataPath = null)
    {
        // Registering the code-pages provider lets Encoding.GetEncoding return legacy code-page
        // encodings in this process, not only the built-in ones.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Host.Reset();
        // Without a dataPath, the host keeps whatever persistent path Reset leaves it.
        if (dataPath != null)
        {
            Host.PersistentDataPath = dataPath;
        }
        // The builder is installed before the first LoadScene so that Login is built from
        // Scenes/Login.json.
        Host.SceneBuilder = Scenes.Build;
        Host.LoadScene("Login");
    }

    /// <summary>
    /// Runs one command line; false when the host should stop.
    /// </summary>
    public static bool Execute(string line, TextWriter output)
    {
        // A split count of 3 keeps spaces in the last part: "type Panel/Name hello world" gives
        // "type", "Panel/Name" and "hello world". RemoveEmptyEntries absorbs doubled spaces.
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            // A blank line does nothing: no frame and no flush.
            return true;
        }
        switch (parts[0])
        {
            case "click":
                if (!Host.Click(Host.FindActive(parts[1])))
                {
                    output.WriteLine("no active object at " + parts[1]);
                }
                // The frame runs even when no active object was found, so a failed click still
                // advances time by one step.
                Host.Frame();
                break;
            case "key":
                // The key name is parsed ignoring case. For example, "key return 0.5" holds Return
                // down for half a second of game time.
                KeyCode key = Enum.Parse<KeyCode>(parts[1], true);
                Host.SetKey(key, true);
                if (parts.Length > 2)
                {
                    Host.Run(Seconds(parts[2]));
                }
                else
                {
                    Host.Frame();
                }
                // Releasing the key and then running one more frame lets the game see the key go
                // up before the next command.
                Host.SetKey(key, false);
                Host.Frame();
                break;
            case "type":
                GameObject field = Host.FindActive(parts[1]);
                if (field == null)
                {
                    output.WriteLine("no active object at " + parts[1]);
                }
                else
                {
                    // Text is set directly and no frame runs. With no third part, the field is
                    // emptied.
                    field.GetComponent<UnityEngine.UI.InputField>().text = parts.Length > 2 ? parts[2] : "";
                }
                break;
            case "wait":
                Host.Run(Seconds(parts[1]));
                break;
            case "show":
                output.Write(Show());
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + parts[0]);
                break;
        }
        output.Flush();
        // Returns false whenever the game asked to quit during this command, not only for "quit".
        return !Host.QuitRequested;
    }

    static float Seconds(string text)
    {
        // The invariant culture makes "0.5" parse the same under every locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The screen: every active object, indented under its parent, with the texts it shows.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Host.Roots())
        {
            Show(root.transform, 0, sb);
        }
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        // activeSelf is checked on each node, so an inactive object hides its whole subtree from
        // the listing.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        // The indent is two spaces per level, so an object at depth 2 starts after four spaces.
        sb.Append(' ', depth * 2).Append(t.name);
        string text = TextOf(t.gameObject);
        if (text != null)
        {
            sb.Append(": ").Append(text);
        }
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1, sb);
        }
    }

    /// <summary>
    /// The order decides which text appears: an enabled Text, then any InputField even if disabled,
    /// then an enabled TMP_Text, then an enabled SpriteRenderer's sprite name in brackets. Null
    /// means only the name is printed.
    /// </summary>
    static string TextOf(GameObject go)
    {
        UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
        if (text != null && text.enabled)
        {
            return text.text;
        }
        UnityEngine.UI.InputField input = go.GetComponent<UnityEngine.UI.InputField>();
        if (input != null)
        {
            return input.text;
        }
        TMPro.TMP_Text tmp = go.GetComponent<TMPro.TMP_Text>();
        if (tmp != null && tmp.enabled)
        {
            return tmp.text;
        }
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled && sprite.sprite != null)
        {
            return "[" + sprite.sprite.name + "]";
        }
        return null;
    }
}
