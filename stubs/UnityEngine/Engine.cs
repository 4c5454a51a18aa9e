// Stand-in for the Unity engine's player: the scene and its prefabs, Instantiate and Destroy, the
// frame loop (Start, FixedUpdate, physics, OnMouseDown, Update, coroutines, OnGUI, then destruction),
// script messages found by name, and the typed commands (wait, tap, key, show) that take the place
// of a player's input and screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds in one frame; each frame has one FixedUpdate step.</summary>
        public const float Step = 0.02f;

        /// <summary>Where sounds, links, log lines, ads, exceptions and show are printed.</summary>
        public static TextWriter output = Console.Out;

        /// <summary>Frames run since the scene was loaded.</summary>
        public static int frame;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static List<Drawn> drawn = new List<Drawn>();
        static readonly Dictionary<GameObject, int> doomed = new Dictionary<GameObject, int>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public int since;
        }

        /// <summary>What the last frame's OnGUI pass drew, in order.</summary>
        public static IReadOnlyList<Drawn> screen => drawn;

        /// <summary>The objects in the scene that are active and not yet destroyed.</summary>
        public static IEnumerable<GameObject> objects => scene.Where(o => o.live).ToList();

        /// <summary>The components of type T on the live objects of the scene, in scene order.</summary>
        internal static List<T> Live<T>() => scene.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Empties the scene and puts time, input and GUI back to their start.</summary>
        public static void Reset()
        {
            scene.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            drawn = new List<Drawn>();
            frame = 0;
            Input.pressed = Input.held = Input.released = false;
            Input.keys.Clear();
            GUI.skin = new GUISkin();
            Application.ForgetListeners();
        }

        /// <summary>A GameObject kept out of the scene: its scripts don't run until Instantiate copies it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        internal static void Print(string line) => output.WriteLine(line);

        internal static string Number(float v) => (Math.Round(v, 2) + 0.0).ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// A live copy of original in the scene: each component copied field by field, with references
        /// into the original (its GameObject, Transform or components) pointed at the copy's.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)", true)
            {
                tag = original.tag,
                activeSelf = original.activeSelf
            };
            Dictionary<object, object> map = new Dictionary<object, object> { [original] = copy };
            for (int i = 0; i < original.components.Count; i++)
            {
                Component from = original.components[i];
                Component to = i == 0 ? copy.transform : (Component)Activator.CreateInstance(from.GetType());
                to.gameObject = copy;
                if (i > 0)
                {
                    copy.components.Add(to);
                }
                map[from] = to;
            }
            for (int i = 0; i < original.components.Count; i++)
            {
                Component from = original.components[i];
                for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                        BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(from);
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                        {
                            f.SetValue(copy.components[i], value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                        }
                    }
                }
                if (from is Behaviour b)
                {
                    ((Behaviour)copy.components[i]).enabled = b.enabled;
                }
            }
            if (copy.live)
            {
                copy.components.ToList().ForEach(Wake);
            }
            return copy;
        }

        /// <summary>Marks obj to leave at the end of the frame t seconds from now; the earliest call wins.</summary>
        internal static void Destroy(GameObject obj, float t)
        {
            int due = frame + (t <= 0 ? 0 : (int)Math.Ceiling(t / Step - 1e-3));
            if (!doomed.TryGetValue(obj, out int known) || due < known)
            {
                doomed[obj] = due;
            }
        }

        static bool Doomed(GameObject obj) => doomed.TryGetValue(obj, out int due) && due <= frame;

        internal static void Wake(Component c)
        {
            if (c is Behaviour b && b.enabled)
            {
                if (!b.awake)
                {
                    b.awake = true;
                    Send(b, "Awake");
                }
                Send(b, "OnEnable");
            }
        }

        internal static void StartOnce(Component c)
        {
            if (c is Behaviour b && b.enabled && !b.started && c.gameObject.live)
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        /// <summary>Calls the script message by name, private or public, if the behaviour has it.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour))
            {
                return;
            }
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                          BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static void Report(Exception e)
        {
            Print("exception " + e.GetType().Name + ": " + e.Message);
            Application.Report(e.Message, e.StackTrace, LogType.Exception);
        }

        /// <summary>Resumes the routine to its next yield; false once it has ended.</summary>
        internal static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            r.wait = r.body.Current;
            r.since = frame;
            return true;
        }

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && r.owner.gameObject.live && r.since < frame && ready(r) && !Advance(r))
                {
                    routines.Remove(r);
                }
            }
        }

        /// <summary>
        /// Sends the message to the started behaviours, or Start to those not yet started; each OnGUI
        /// call begins with GUI color white and the identity matrix.
        /// </summary>
        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (message == "Start")
                {
                    StartOnce(b);
                }
                else if (b.enabled && b.started && b.gameObject.live)
                {
                    if (message == "OnGUI")
                    {
                        GUI.color = Color.white;
                        GUI.matrix = Matrix4x4.identity;
                    }
                    Send(b, message);
                }
            }
        }

        static void SendTo(GameObject o, string message, params object[] args)
        {
            foreach (Component c in o.components.ToList())
            {
                if (c is Behaviour b && b.enabled)
                {
                    Send(c, message, args);
                }
            }
        }

        /// <summary>Moves the rigidbodies, then tells both objects of each new collider overlap.</summary>
        static void PhysicsStep()
        {
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                body.transform.position = body.transform.position + body.velocity * Step;
            }
            List<Collider> all = Live<Collider>().Where(c => !Doomed(c.gameObject)).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject != b.gameObject &&
                        Vector3.Distance(a.transform.position, b.transform.position) < a.worldRadius + b.worldRadius)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            entered.Add((a, b));
                        }
                    }
                }
            }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                SendTo(a.gameObject, "OnTriggerEnter", b);
                SendTo(b.gameObject, "OnTriggerEnter", a);
            }
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            frame++;
            SendAll("Start");
            SendAll("FixedUpdate");
            PhysicsStep();
            Resume(r => r.wait is WaitForFixedUpdate);
            Camera eye = Camera.main;
            if (Input.pressed && eye && Physics.Raycast(eye.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.PositiveInfinity))
            {
                SendTo(hit.collider.gameObject, "OnMouseDown");
            }
            SendAll("Update");
            Resume(r => r.wait == null ||
                        r.wait is WaitForSeconds w && (frame - r.since) * Step >= w.seconds - 1e-4);
            drawn = new List<Drawn>();
            SendAll("OnGUI");
            foreach (GameObject o in doomed.Keys.Where(Doomed).ToList())
            {
                if (o.live)
                {
                    o.components.ForEach(c => Send(c, "OnDisable"));
                }
                o.removed = true;
                doomed.Remove(o);
                scene.Remove(o);
                routines.RemoveAll(r => r.owner.gameObject == o);
            }
        }

        /// <summary>Runs frames for the given seconds.</summary>
        public static void Wait(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0; n--)
            {
                Frame();
            }
        }

        /// <summary>A mouse press at GUI point x,y in one frame, the release in the next.</summary>
        public static void Tap(float x, float y)
        {
            Input.guiMouse = new Vector2(x, y);
            Input.pressed = Input.held = true;
            Frame();
            Input.pressed = Input.held = false;
            Input.released = true;
            Frame();
            Input.released = false;
        }

        /// <summary>Holds the key for one frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.keys.Add(key);
            Frame();
            Input.keys.Clear();
        }

        /// <summary>
        /// Prints the last frame's screen: each label once (outline copies folded into the last,
        /// coloured one), each texture drawn with alpha above 0, the text areas, then each live object
        /// with a Renderer or a Light, its screen point given in GUI points, ready for tap.
        /// </summary>
        public static void Show()
        {
            Print("screen at " + Number(frame * Step) + " s");
            for (int i = 0; i < drawn.Count; i++)
            {
                Drawn d = drawn[i];
                bool outline = d.kind == "label" && i + 1 < drawn.Count && drawn[i + 1].kind == "label" && drawn[i + 1].text == d.text;
                if (!outline && (d.kind != "texture" || d.color.a > 0))
                {
                    Print("  " + d);
                }
            }
            Camera eye = Camera.main;
            foreach (GameObject o in objects.Where(o => o.GetComponent<Renderer>() || o.GetComponent<Light>()))
            {
                Vector3 p = o.transform.position;
                Vector2 s = eye ? eye.GuiPoint(p) : new Vector2();
                Light light = o.GetComponent<Light>();
                Print($"  object {o.name} tag {o.tag} at {p} screen ({Number(s.x)}, {Number(s.y)})" +
                      $" scale {Number(o.transform.localScale.x)} rotation {Number(o.transform.eulerAngles.y)}" +
                      (eye && eye.Sees(p) ? " visible" : " off-screen") + (light ? " light range " + Number(light.range) : ""));
            }
        }

        /// <summary>Carries out one typed command: wait S, tap X Y, key K or show.</summary>
        public static void Command(string line)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float[] n = w.Skip(1).Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
            if (w.Length == 0)
            {
                return;
            }
            if (w[0] == "wait" && n.Length == 1 && !float.IsNaN(n[0]))
            {
                Wait(n[0]);
            }
            else if (w[0] == "tap" && n.Length == 2 && !n.Any(float.IsNaN))
            {
                Tap(n[0], n[1]);
            }
            else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], true, out KeyCode key))
            {
                Key(key);
            }
            else if (w[0] == "show" && w.Length == 1)
            {
                Show();
            }
            else
            {
                Print("unknown command: " + line.Trim() + " (try wait S, tap X Y, key K or show)");
            }
        }

        /// <summary>Carries out each line of input as a command until it ends.</summary>
        public static void Run(TextReader input)
        {
            for (string line = input.ReadLine(); line != null; line = input.ReadLine())
            {
                Command(line);
            }
        }
    }
}
