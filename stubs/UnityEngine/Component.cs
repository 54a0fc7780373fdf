// Stand-in for Unity's Component: belongs to one GameObject and reaches its siblings and children.

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool Awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject != null ? gameObject.name : base.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal void RunAwake()
        {
            if (!Awoken)
            {
                Awoken = true;
                EngineLoop.Send(this, "Awake");
            }
        }

        internal Component CloneComponent()
        {
            Component clone = (Component)MemberwiseClone();
            clone.Awoken = false;
            MonoBehaviour behaviour = clone as MonoBehaviour;
            if (behaviour != null)
            {
                behaviour.Started = false;
            }
            return clone;
        }

        internal override void DestroyNow()
        {
            Destroyed = true;
            gameObject.Components.Remove(this);
            if (Awoken)
            {
                EngineLoop.Send(this, "OnDestroy");
            }
        }
    }
}
