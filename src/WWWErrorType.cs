/// <summary>
/// Result of a download: None means success, and the other members name the failure.
/// </summary>
public enum WWWErrorType
{
    None,
    AccessFailed,
    NotFound
}
