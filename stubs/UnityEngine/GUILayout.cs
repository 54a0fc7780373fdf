// Stand-in for Unity's GUILayout: nothing is drawn; labels and buttons go to GUI.Shown and no button is pressed.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text)
        {
            GUI.Shown.Add(text);
        }

        public static bool Button(string text)
        {
            GUI.Shown.Add(text);
            return false;
        }

        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }
    }
}
