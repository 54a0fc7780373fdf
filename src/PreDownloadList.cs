/*
 * Serializable data shapes: UpdateFileInfoList carries file names with versions that
 * ResourceLoader compares, and PreDownloadList holds plain file name entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UpdateFileInfoList
{
    public List<UpdateFileInfo> Datas = new List<UpdateFileInfo>();
}

[System.Serializable]
public class UpdateFileInfo
{
    public string FileName;
    /// <summary>
    /// Compared by index against the cached copy; a larger server value causes a new download.
    /// </summary>
    public int VersionNum;
}

[System.Serializable]
public class PreDownloadList
{
    /// <summary>
    /// 項目
    /// </summary>
    public List<PreDownloadItem> Items = new List<PreDownloadItem>();
}

[System.Serializable]
public class PreDownloadItem
{
    /// <summary>
    /// 檔案名稱
    /// </summary>
    public string File = string.Empty;
}
