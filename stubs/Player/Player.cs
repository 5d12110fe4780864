// Stand-in for the host's part of Unity: it creates the GameObject that the first scene holds, adds
// com.game.start.AppStart, runs frames in real time and takes a player's touches and keys from standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Player
{
    private static readonly BlockingCollection<string> commands = new BlockingCollection<string>();
    /// <summary>The clock that waits run on: the game's time, and real time while the game's time stands still (timeScale 0).</summary>
    private static double played;

    public static int Main(string[] args)
    {
        string assets = null;
        string persistent = Path.Combine("Temp", "persistent");
        RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--assets": assets = args[i + 1]; break;
                case "--persistent": persistent = args[i + 1]; break;
                case "--platform": platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]); break;
                case "--sdk": JavaLayer.SDKType = args[i + 1]; break;
                case "--account": JavaLayer.Account = args[i + 1]; break;
                case "--host": Host.Hosts[args[i + 1].Split('=')[0]] = args[i + 1].Split('=')[1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        Console.OutputEncoding = Encoding.UTF8;
        Host.Init(assets ?? FindAssets(), persistent, platform);
        new Thread(ReadCommands) { IsBackground = true }.Start();

        GameObject scene = new GameObject("AppStart");
        scene.AddComponent(typeof(com.game.start.AppStart));

        Stopwatch clock = Stopwatch.StartNew();
        double next = 0, waitUntil = 0;
        while (!Host.QuitRequested)
        {
            string command;
            while (played >= waitUntil && commands.TryTake(out command))
            {
                if (command == "quit")
                {
                    return 0;
                }
                waitUntil = Run(command);
            }
            Host.Frame();
            // A targetFrameRate of 0 or less gives 30 frames a second here, whereas a standalone
            // Unity player then runs as fast as it can.
            double frame = 1.0 / (Application.targetFrameRate <= 0 ? 30 : Application.targetFrameRate);
            played += (Time.timeScale > 0 ? Time.timeScale : 1.0) * frame;
            next += frame;
            double ahead = next - clock.Elapsed.TotalSeconds;
            if (ahead > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
            else
            {
                // As Unity, a slow frame is not made up for by a burst of quick ones: game time never runs ahead of real time.
                next = clock.Elapsed.TotalSeconds;
            }
        }
        return 0;
    }

    private static void ReadCommands()
    {
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                commands.Add(line.Trim());
            }
        }
        commands.Add("quit");
    }

    /// <summary>Runs one command; answers the time until which the next command waits.</summary>
    private static double Run(string command)
    {
        string[] parts = command.Split(new char[] { ' ' }, 3);
        switch (parts[0])
        {
            case "wait":
                return played + double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
            case "click":
                GameObject target = Find(command.Substring(6));
                // No ray is cast, and Touchable does not check activeInHierarchy, so an inactive,
                // covered or off-screen object still takes the tap; NGUI's camera only reaches an
                // active collider, the frontmost one under the touch.
                if (target != null && Touchable(target))
                {
                    // As NGUI's camera sends a tap: the press, its release, then the click.
                    Press(target, true);
                    Press(target, false);
                    target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                break;
            case "press":
            case "release":
                GameObject pressed = Find(command.Substring(parts[0].Length + 1));
                if (pressed != null && Touchable(pressed))
                {
                    Press(pressed, parts[0] == "press");
                }
                break;
            case "input":
                GameObject field = Find(parts[1]);
                if (field != null)
                {
                    SetText(field, parts.Length > 2 ? parts[2] : string.Empty);
                }
                break;
            case "key":
                Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1]), parts.Length > 2 && parts[2] == "down");
                break;
            case "touch":
                string[] xy = command.Substring(6).Split(' ');
                Input.Tap(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "dump":
                Dump();
                break;
            default:
                Console.Error.WriteLine("unknown command " + command);
                break;
        }
        return 0;
    }

    private static void Press(GameObject go, bool pressed)
    {
        foreach (Component component in go.GetComponents<Component>())
        {
            MethodInfo onPress = component.GetType().GetMethod("OnPress", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(bool) }, null);
            if (onPress != null) onPress.Invoke(component, new object[] { pressed });
        }
    }

    /// <summary>The object at a slash path from a scene root, or under the UI root's view tree.</summary>
    private static GameObject Find(string path)
    {
        foreach (GameObject root in Host.Roots())
        {
            if (path == root.name)
            {
                return root;
            }
            if (path.StartsWith(root.name + "/"))
            {
                // As a touch lands on what shows: where siblings share a name, the active one.
                Transform found = root.transform;
                foreach (string part in path.Substring(root.name.Length + 1).Split('/'))
                {
                    Transform next = null;
                    foreach (Transform child in found)
                    {
                        if (child.name == part && (next == null || (!next.gameObject.activeSelf && child.gameObject.activeSelf))) next = child;
                    }
                    found = next;
                    if (found == null) break;
                }
                if (found != null)
                {
                    return found.gameObject;
                }
            }
        }
        Console.Error.WriteLine("no object at " + path);
        return null;
    }

    /// <summary>As through NGUI's camera ray, a touch does nothing on an object whose collider is turned off (one without a collider takes it).</summary>
    private static bool Touchable(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        return collider == null || collider.enabled;
    }

    private static void SetText(GameObject go, string text)
    {
        foreach (Component component in go.GetComponents<Component>())
        {
            PropertyInfo value = component.GetType().GetProperty("value", typeof(string));
            if (value != null && value.CanWrite)
            {
                value.SetValue(component, text);
                return;
            }
        }
        Console.Error.WriteLine("no text field at " + go.name);
    }

    private static void Dump()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in Host.Roots())
        {
            Transform ui = root.transform.Find("uiroot(Clone)");
            if (ui != null)
            {
                Dump(ui, root.name + "/" + ui.name, text);
            }
            else
            {
                Dump(root.transform, root.name, text, true);
            }
        }
        Console.Out.Write(text.Append("end dump\n").ToString());
        Console.Out.Flush();
    }

    /// <summary>Objects of the scene (not of the UI) show where they stand.</summary>
    private static void Dump(Transform node, string path, StringBuilder text, bool world = false)
    {
        if (!node.gameObject.activeInHierarchy)
        {
            return;
        }
        text.Append(path);
        foreach (Component component in node.gameObject.GetComponents<Component>())
        {
            if (!(component is Transform))
            {
                text.Append(" | ").Append(component.ToString());
            }
        }
        if (world)
        {
            text.Append(" | at ").Append(node.position.ToString());
        }
        text.Append('\n');
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            Dump(child, path + "/" + child.name, text, world);
        }
    }

    private static string FindAssets()
    {
        for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "StreamingAssets")))
            {
                return Path.Combine(dir.FullName, "Assets");
            }
        }
        return "Assets";
    }
}
