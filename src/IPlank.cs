/// <summary>
/// Marker interface; nothing calls a member through it.
/// </summary>
public interface IPlank
{
}
