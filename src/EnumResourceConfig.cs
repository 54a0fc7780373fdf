/*
 * Attribute holding a folder path and file extension for a resource kind; DownloadingProcess reads
 * it from ResourceFileKind values to build relative paths and to detect asset bundles.
 */
using System;


/// <summary>
/// 資源路徑
/// </summary>
public class EnumResourceConfig : System.Attribute
{
    /// <summary>
    /// 路徑
    /// </summary>
    private string _path;
    /// <summary>
    /// 副檔名
    /// </summary>
    private string _extension;

    /// <summary>
    /// 路徑
    /// </summary>
    /// <param name="path"></param>
    public EnumResourceConfig(string path, string extension)
    {
        // Both values are lowercased here, so built paths and the ".unity3d" comparison are always
        // lowercase.
        this._path = path.ToLower();
        this._extension = extension.ToLower();
    }

    /// <summary>
    /// 副檔名
    /// </summary>
    public string Extension
    {
        get { return this._extension; }
    }

    /// <summary>
    /// 路徑
    /// </summary>
    public string Path
    {
        get { return this._path; }
    }
}
