// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; each Label, DrawTexture and
// TextArea of a frame's OnGUI pass is recorded (Engine.drawn) so that `show` and tests can read it.
// Textures and fonts are blank placeholders with a name.
namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name)
        {
            this.name = name;
        }
    }

    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 800;
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public TextAnchor alignment;
        public bool wordWrap;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
    }

    public enum EventType
    {
        MouseDown,
        Repaint
    }

    public class Event
    {
        public Vector2 mousePosition;
        public EventType type;

        /// <summary>
        /// The mouse in GUI points, divided by the scale of GUI.matrix. OnGUI runs once a frame here, so
        /// its one event is MouseDown in the frame of a press and Repaint otherwise.
        /// </summary>
        public static Event current => new Event
        {
            mousePosition = new Vector2(Input.guiMouse.x / GUI.matrix.scale.x, Input.guiMouse.y / GUI.matrix.scale.y),
            type = Input.GetMouseButtonDown(0) ? EventType.MouseDown : EventType.Repaint
        };
    }

    /// <summary>One thing drawn in a frame's OnGUI pass: a label, a texture or a text area.</summary>
    public class Drawn
    {
        public string kind;
        public string text;
        public Rect rect;
        public Color color;
        public int fontSize;

        public override string ToString() => kind == "texture"
            ? $"texture {text} {color} at {rect}"
            : $"{kind} \"{text.Replace("\n", "\\n")}\" {color} at {rect} size {fontSize}";
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static Color backgroundColor = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin = new GUISkin();
        public static int depth;

        static void Record(string kind, string text, Rect position) => Engine.drawn.Add(new Drawn
        {
            kind = kind, text = text, rect = position, color = color, fontSize = skin.label.fontSize
        });

        public static void Label(Rect position, string text) => Record("label", text, position);

        public static void DrawTexture(Rect position, Texture image) => Record("texture", image.name, position);

        public static string TextArea(Rect position, string text)
        {
            Record("textarea", text, position);
            return text;
        }
    }
}
