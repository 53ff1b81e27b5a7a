// Stand-in for Unity's immediate-mode GUI, GUIText and Gizmos: keep the values the code sets and draw nothing; controls are never clicked or moved (blank).
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor = new Color(0f, 0f, 0f, 1f);
    }

    public class GUIStyle
    {
        public int fontSize;
        public float fixedHeight;
        public RectOffset border = new RectOffset();
        public GUIStyleState normal = new GUIStyleState();
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle toggle = new GUIStyle();
        public GUIStyle horizontalSlider = new GUIStyle();
    }

    public class GUI
    {
        static GUISkin s_Skin;

        public static GUISkin skin
        {
            get
            {
                if (s_Skin == null) s_Skin = new GUISkin();
                return s_Skin;
            }
            set { s_Skin = value; }
        }
    }

    public class GUILayout
    {
        public static void Label(string text)
        {
        }

        /// <summary>
        /// This stub always returns false, unlike Unity, which returns true in the frame the button
        /// is clicked.
        /// </summary>
        public static bool Button(string text)
        {
            return false;
        }

        /// <summary>
        /// This stub returns the given value unchanged, unlike Unity, which returns the flipped
        /// value after a click.
        /// </summary>
        public static bool Toggle(bool value, string text)
        {
            return value;
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue)
        {
            return value;
        }
    }

    public class GUIElement : Behaviour
    {
    }

    public sealed class GUIText : GUIElement
    {
    }

    public sealed class Gizmos
    {
        Gizmos() { }

        public static Color color = new Color(1f, 1f, 1f, 1f);

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
