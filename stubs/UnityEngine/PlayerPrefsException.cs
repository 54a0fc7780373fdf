// Stand-in for Unity's PlayerPrefsException.
using System;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception
    {
    }
}
