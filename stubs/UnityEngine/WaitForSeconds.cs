// Stand-in for Unity's WaitForSeconds: a coroutine waits this much game time.
namespace UnityEngine
{
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
