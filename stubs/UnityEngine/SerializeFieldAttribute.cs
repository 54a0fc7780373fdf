// Stand-in for Unity's SerializeField attribute: editor metadata, no effect here.
using System;

namespace UnityEngine
{
    public class SerializeFieldAttribute : Attribute
    {
    }
}
