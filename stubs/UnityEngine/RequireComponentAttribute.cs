// Stand-in for Unity's RequireComponent attribute: editor metadata, no effect here.
using System;

namespace UnityEngine
{
    public class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type type)
        {
        }
    }
}
