using UnityEngine;

/// <summary>
/// Network state for the screens that need a connection.
/// </summary>
public static class DBControlManager
{
    /// <summary>
    /// 0 when offline, otherwise the non-zero NetworkReachability value.
    /// </summary>
    public static int ConnectionStatus()
    {
        return (int)Application.internetReachability;
    }
}
