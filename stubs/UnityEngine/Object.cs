// Stand-in for Unity's Object: name, destroyed-equals-null, deferred Destroy, DestroyImmediate and Instantiate.
namespace UnityEngine
{
    public class Object
    {
        internal bool Destroyed;
        string _name = string.Empty;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.Destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                EngineLoop.PendingDestroys.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            Destroyed = true;
        }

        /// <summary>
        /// Only a GameObject or a Component is cloned here. Unity also clones other objects, such
        /// as materials. On those, and on a null original, this stub fails with a
        /// NullReferenceException, while Unity throws an ArgumentException for a null original.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            Component component = original as Component;
            if (component != null)
            {
                source = component.gameObject;
            }
            GameObject clone = source.CloneTree(null);
            clone.name = source.name + "(Clone)";
            clone.AwakeTree();
            if (component != null)
            {
                return clone.Components[source.Components.IndexOf(component)] as T;
            }
            return clone as T;
        }
    }
}
