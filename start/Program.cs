// The start program: does the host's part of the engine. It loads a scene, runs frames and feeds
// input from typed commands, one a line, and prints what the player would see and hear.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Numbers in commands are parsed with the invariant culture, so "0.5" reads the same on any
    /// locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main(string[] args)
    {
        // With no argument the run starts on the title scene. Commands are then read until input
        // ends or a script's Application.Quit sets Engine.quit.
        Begin(args.Length > 0 ? args[0] : "title");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
    }

    public static void Begin(string scene)
    {
        // Reset clears objects, queued pointer events, input and the clock. LoadLevel only records
        // the scene, and the Frame call below builds it and runs its first Start and Update.
        Engine.Reset();
        Scenes.Register();
        // The title writes this key before the stage is ever reached.
        if (scene != "title" && !PlayerPrefs.HasKey("OMAKE")) PlayerPrefs.SetString("OMAKE", "0000000000000");
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Commands give y from the top of the screen, while Unity counts from the bottom, so with
    /// height 768 "mouse 100 68" becomes (100, 700).
    /// </summary>
    static Vector2 At(string[] w)
    {
        return new Vector2(float.Parse(w[1], Inv), Screen.height - float.Parse(w[2], Inv));
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
    }

    public static void Do(string line)
    {
        // Text after # is ignored and runs of spaces or tabs separate words, so a blank or
        // comment-only line does nothing.
        int hash = line.IndexOf('#');
        string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait": Frames(int.Parse(w[1])); break;
            case "key":
                // The key stays in keysDown for exactly the one frame run here, because
                // Input.EndFrame clears it.
                Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Frames(1);
                break;
            case "axis": Input.axes[w[1]] = float.Parse(w[2], Inv); break;
            case "mouse":
                // Moving runs no frame. While the button is held, it also queues a drag for the
                // joystick being pressed.
                Input.mousePosition = new Vector3(At(w).x, At(w).y, 0);
                if (Input.mouseHeld) Engine.Drag(At(w));
                break;
            case "button":
                // mouseDown lasts until the next frame ends, and mouseHeld until "button up".
                Input.mouseHeld = Input.mouseDown = w[1] == "down";
                Vector2 p = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                if (Input.mouseHeld) Engine.Press(p);
                else Engine.Release(p);
                break;
            case "click":
                Do("mouse " + w[1] + " " + w[2]);
                Do("button down");
                // The press is seen for one frame. The release is only queued and reaches the
                // joystick in whatever frame runs next.
                Frames(1);
                Do("button up");
                break;
            case "touch":
                Input.finger = At(w);
                Input.fingerDown = Input.fingerBegan = true;
                Engine.Press(At(w));
                break;
            case "drag":
                Input.finger = At(w);
                Engine.Drag(At(w));
                break;
            case "lift":
                // fingerEnded is set only while a finger is down, so the next frame reports phase
                // Ended once and then clears the finger.
                Input.fingerEnded = Input.fingerDown;
                Engine.Release(Input.finger);
                break;
            case "send":
                // Words from the fourth on are rejoined and typed by Arg, so an argument of 2.5
                // arrives as a float. Without one, the method gets null.
                GameObject g = GameObject.Find(w[1]);
                if (g == null) Engine.Print("no object " + w[1]);
                else g.SendMessage(w[2], w.Length > 3 ? Arg(string.Join(" ", w, 3, w.Length - 3)) : null);
                break;
            case "look":
                foreach (string d in GUI.drawn) Engine.Print(d);
                break;
            case "show": Show(string.Join(" ", w, 1, w.Length - 1)); break;
            default: Engine.Print("unknown command " + w[0]); break;
        }
    }

    /// <summary>
    /// A bool is tried before a float: "true" gives a bool, "3" the float 3, and anything else
    /// stays a string. Engine.Invoke later converts the value to the parameter's type.
    /// </summary>
    static object Arg(string s)
    {
        bool b;
        float f;
        if (bool.TryParse(s, out b)) return b;
        if (float.TryParse(s, NumberStyles.Float, Inv, out f)) return f;
        return s;
    }

    static void Show(string name)
    {
        GameObject g = GameObject.Find(name) ?? Engine.objects.Find(o => o.name == name);
        if (g == null)
        {
            Engine.Print("no object " + name);
            return;
        }
        // UI objects print their anchored position and size in screen units; others print world
        // position and Euler angles.
        RectTransform r = g.transform as RectTransform;
        Engine.Print(g.name + " at " + (r != null ? r.anchoredPosition + " size " + r.sizeDelta : g.transform.position + " turned " + g.transform.eulerAngles)
            + " active " + g.activeSelf);
        foreach (Component c in g.components)
        {
            if (c is Transform || c is Collider) continue;
            string s = "  " + c.GetType().Name + ":";
            if (c is Behaviour) s += " enabled=" + ((Behaviour)c).enabled;
            if (c is AudioSource) s += " volume=" + Text(((AudioSource)c).volume);
            if (c is Joystick) s += " Horizontal=" + Text(((Joystick)c).Horizontal) + " Vertical=" + Text(((Joystick)c).Vertical);
            // Lists the public fields of the script's own classes, skipping Unity's base classes
            // and GUIStyle and Material values.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                if (f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(UnityEngine.Object) && f.DeclaringType != typeof(Behaviour)
                    && f.FieldType != typeof(GUIStyle) && f.FieldType != typeof(Material))
                    s += " " + f.Name + "=" + Text(f.GetValue(c));
            Engine.Print(s);
        }
    }

    static string Text(object v)
    {
        if (v == null) return "null";
        if (v is float) return Engine.F((float)v);
        if (v is UnityEngine.Object) return ((UnityEngine.Object)v).name;
        if (v is Quaternion) return ((Quaternion)v).eulerAngles.ToString();
        if (v is Array)
        {
            Array a = (Array)v;
            // Arrays over 13 items print only their count, so 14 items show "[14 items]". Floats
            // round to two places, so 1.256 prints "1.26".
            if (a.Length > 13) return "[" + a.Length + " items]";
            string s = "";
            foreach (object o in a) s += (s == "" ? "" : ", ") + Text(o);
            return "[" + s + "]";
        }
        return v.ToString();
    }
}
