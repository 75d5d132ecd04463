// Stand-in for the Unity engine's host loop and services (UnityEngine): the frame loop that the
// start program runs, Time, Input, Screen, Application, PlayerPrefs, Resources and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // Not a Unity type: what the start program uses to build scenes and run frames.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static TextWriter Out = Console.Out;
        public static bool quit;
        internal static List<Object> destroyed = new List<Object>();
        internal static string pendingLevel;
        static List<Action> pointer = new List<Action>();
        static Joystick pointerTarget;
        static double fixedTime;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Print(string line) { Out.WriteLine(line); }

        public static string F(float f)
        {
            double r = Math.Round(f, 2);
            return (r == 0 ? 0 : r).ToString("0.##", CultureInfo.InvariantCulture);
        }

        public static List<GameObject> Live() { return objects.FindAll(g => g.activeSelf); }

        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            pointer.Clear();
            Physics.inside.Clear();
            pendingLevel = null;
            quit = false;
            Time.time = 0;
            fixedTime = 0;
            Input.Clear();
        }

        public static void Load(string scene)
        {
            objects.Clear();
            destroyed.Clear();
            Physics.inside.Clear();
            Action build;
            if (scenes.TryGetValue(scene, out build)) build();
            else Print("error: there is no scene " + scene);
        }

        public static void Frame()
        {
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level);
            }
            foreach (GameObject g in Live())
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour m = c as MonoBehaviour;
                    if (m != null && m.enabled && !m.started && g.activeSelf)
                    {
                        m.started = true;
                        Invoke(m, "Start", null);
                    }
                }
            Input.BeginFrame();
            foreach (Action a in pointer) a();
            pointer.Clear();
            // Each frame counts as exactly 1/60 s, where Unity measures real time. With 0.02 fixed
            // steps, FixedUpdate runs in five frames of six: none in frame 1, one each in frames 2
            // to 6, leaving 0 after frame 6.
            fixedTime += 1.0 / 60;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            // Outside FixedUpdate, deltaTime is always 1/60, where Unity reports the real frame
            // time.
            Time.deltaTime = 1f / 60;
            Broadcast("Update");
            GUI.drawn.Clear();
            // OnGUI runs once a frame here, while Unity calls it for each GUI event, layout and
            // repaint among them.
            Broadcast("OnGUI");
            foreach (Object o in destroyed)
            {
                if (o is GameObject) objects.RemoveAll(g => g.transform.IsChildOf(((GameObject)o).transform));
                else if (o is Component) ((Component)o).gameObject.components.Remove((Component)o);
            }
            destroyed.Clear();
            Time.time += Time.deltaTime;
            Input.EndFrame();
        }

        static void Broadcast(string method)
        {
            foreach (GameObject g in Live())
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour m = c as MonoBehaviour;
                    if (m != null && m.started && m.enabled && g.activeSelf)
                    {
                        GUI.color = Color.white;
                        Invoke(m, method, null);
                    }
                }
        }

        // Calls the named method on every script of the object, enabled or not; false when none has it.
        internal static bool Call(GameObject g, string method, object value)
        {
            bool found = false;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour) found |= Invoke((MonoBehaviour)c, method, value);
            return found;
        }

        static bool Invoke(MonoBehaviour m, string name, object value)
        {
            MethodInfo info;
            Type type = m.GetType();
            if (!methods.TryGetValue((type, name), out info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                    info = Array.Find(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        i => i.Name == name && i.GetParameters().Length <= 1);
                methods[(type, name)] = info;
            }
            if (info == null) return false;
            ParameterInfo[] ps = info.GetParameters();
            object[] args = new object[0];
            if (ps.Length == 1)
            {
                Type p = ps[0].ParameterType;
                args = new object[] { value == null ? (p.IsValueType ? Activator.CreateInstance(p) : null)
                    : p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p, CultureInfo.InvariantCulture) };
            }
            try
            {
                info.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                Print("error in " + type.Name + "." + name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }

        // Pointer presses, drags and releases go to the joystick whose own area holds the press.
        public static void Press(Vector2 p)
        {
            pointer.Add(() =>
            {
                pointerTarget = null;
                foreach (GameObject g in Live())
                {
                    Joystick j = g.GetComponent<Joystick>();
                    RectTransform r = g.transform as RectTransform;
                    if (j != null && r != null && Math.Abs(p.x - r.anchoredPosition.x) <= r.sizeDelta.x / 2 && Math.Abs(p.y - r.anchoredPosition.y) <= r.sizeDelta.y / 2)
                        pointerTarget = j;
                }
                if (pointerTarget != null) pointerTarget.OnPointerDown(new EventSystems.PointerEventData { position = p });
            });
        }

        public static void Drag(Vector2 p)
        {
            pointer.Add(() => { if (pointerTarget != null) pointerTarget.OnDrag(new EventSystems.PointerEventData { position = p }); });
        }

        public static void Release(Vector2 p)
        {
            pointer.Add(() =>
            {
                if (pointerTarget != null) pointerTarget.OnPointerUp(new EventSystems.PointerEventData { position = p });
                pointerTarget = null;
            });
        }
    }

    public static class Time
    {
        public static float deltaTime = 1f / 60;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1024 by 768, where Unity reports the real screen or window.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
    }

    /// <summary>
    /// Only G and P exist here; Unity's KeyCode has every key.
    /// </summary>
    public enum KeyCode { G, P }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    // The start program sets the input; positions are Unity's, from the bottom left.
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool mouseHeld, mouseDown;
        public static bool fingerDown, fingerBegan, fingerEnded;
        public static Vector2 finger;
        static Vector3 lastMouse;
        static Vector2 lastFinger;
        static Touch[] current = new Touch[0];

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return current; } }

        public static float GetAxis(string axisName)
        {
            // Mouse X and Y come from the position change since the last frame times 0.1, where
            // Unity uses device movement. Other axes return what the axis command set, or 0.
            if (axisName == "Mouse X") return (mousePosition.x - lastMouse.x) * 0.1f;
            if (axisName == "Mouse Y") return (mousePosition.y - lastMouse.y) * 0.1f;
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0;
        }

        internal static void BeginFrame()
        {
            // At most one touch exists here; Unity reports every finger on the screen.
            if (!fingerDown)
            {
                current = new Touch[0];
                return;
            }
            Touch t = new Touch { position = finger, deltaPosition = finger - lastFinger };
            t.phase = fingerBegan ? TouchPhase.Began : fingerEnded ? TouchPhase.Ended
                : t.deltaPosition.magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
            current = new Touch[] { t };
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = false;
            lastMouse = mousePosition;
            lastFinger = finger;
            fingerBegan = false;
            if (fingerEnded) fingerDown = fingerEnded = false;
        }

        internal static void Clear()
        {
            axes.Clear();
            keysDown.Clear();
            mouseHeld = mouseDown = fingerDown = fingerBegan = fingerEnded = false;
            current = new Touch[0];
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
            Engine.Print("load " + name);
        }

        public static void Quit()
        {
            // Sets the flag that ends the start program's loop and prints quit, where Unity closes
            // the player.
            Engine.quit = true;
            Engine.Print("quit");
        }
    }

    // Kept in a file beside the program, one key=value a line.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) d[line.Substring(0, i)] = line.Substring(i + 1);
                }
            return d;
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static string GetString(string key)
        {
            string v;
            return Read().TryGetValue(key, out v) ? v : "";
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> d = Read();
            d[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in d) lines.Add(p.Key + "=" + p.Value);
            // Every SetString rewrites the file at once; Unity writes to disk on PlayerPrefs.Save
            // or on quit.
            File.WriteAllLines(path, lines);
        }
    }

    // Loads the placeholder pictures from Resources/ beside the program.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Gives a Texture named after the path whatever type is asked, and null without a
            // matching PNG. Unity loads an asset of the given type.
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            return new Texture { name = path };
        }

        public static void UnloadAsset(Object assetToUnload) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log " + (message is float ? Engine.F((float)message) : message)); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }
}
