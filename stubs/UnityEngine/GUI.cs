// Stand-in for Unity's immediate-mode GUI: nothing is drawn; the texts of the current frame are kept in Shown.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static readonly List<string> Shown = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Shown.Add(text);
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            Shown.Add(text);
            return value;
        }
    }
}
