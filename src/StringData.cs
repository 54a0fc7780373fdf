using System;

/// <summary>
/// One row of the string table.
/// </summary>
[Serializable]
public class StringData
{
    public uint ID;
    public string Text;
}
