using UnityEngine;

/// <summary>
/// Called when a download ends, with its error type (None on success).
/// </summary>
public delegate void OnLoadFinish(WWW www, WWWErrorType error, DownloadInfo info);
