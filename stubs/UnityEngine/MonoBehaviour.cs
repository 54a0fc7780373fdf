// Stand-in for Unity's MonoBehaviour: script base with coroutines; its message methods are called by EngineLoop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            EngineLoop.Coroutines.Add(coroutine);
            coroutine.Run();
            return coroutine;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
