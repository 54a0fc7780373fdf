// Stand-in for Unity's Time: game time advanced by EngineLoop.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double Now;

        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)Now; }
        }
    }
}
