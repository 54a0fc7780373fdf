// Stand-in for Unity's HideInInspector attribute: editor metadata, no effect here.
using System;

namespace UnityEngine
{
    public class HideInInspectorAttribute : Attribute
    {
    }
}
