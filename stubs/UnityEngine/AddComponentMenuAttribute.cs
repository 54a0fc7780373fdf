// Stand-in for Unity's AddComponentMenu attribute: editor metadata, no effect here.
using System;

namespace UnityEngine
{
    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName)
        {
        }
    }
}
