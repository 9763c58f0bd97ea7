// Stand-in for Unity's immediate-mode GUI (not the engine): records what is shown; a button is true when the host clicked it.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Labels and textures shown in this frame's OnGUI, and buttons the host clicks.
    /// </summary>
    public static class GUI
    {
        internal static readonly List<string> shown = new List<string>();
        internal static readonly HashSet<string> clicks = new HashSet<string>();

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;

        public static bool Button(Rect position, string text)
        {
            shown.Add(text);
            return clicks.Remove(text);
        }

        public static void Label(Rect position, string text)
        {
            shown.Add(text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            shown.Add(image.name);
        }
    }
}
