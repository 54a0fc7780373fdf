// Stand-in for Unity's ExecuteInEditMode attribute: editor metadata, no effect here.
using System;

namespace UnityEngine
{
    public class ExecuteInEditModeAttribute : Attribute
    {
    }
}
