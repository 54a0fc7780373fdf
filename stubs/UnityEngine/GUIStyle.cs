// Stand-in for Unity's GUIStyle: the settings FPSDisplay makes; nothing is drawn with them.
namespace UnityEngine
{
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
}
