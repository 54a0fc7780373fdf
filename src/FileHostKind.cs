/// <summary>
/// Kinds of file host for a download; GameFile is the only one.
/// </summary>
public enum FileHostKind
{
    GameFile
}
