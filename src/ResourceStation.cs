/*
 * Thin facade owning one ResourceLoader and forwarding the frame update, download requests and
 * readiness flags to it. The owner calls DownloadUpdateInfo once and Update every frame, then
 * watches IsFTPListLoaded and IsUpdateInfoReady to follow progress.
 */
using UnityEngine;


/// <summary>
/// ResourceStation
/// </summary>
public class ResourceStation
{
    /// <summary>
    /// Created in the constructor; the finalizer only drops the reference.
    /// </summary>
    public ResourceLoader _loader = null;
    public ResourceStation()
    {
        this._loader = new ResourceLoader();
    }

    /// <summary>
    /// 伺服器列表是否下載完畢
    /// </summary>
    public bool IsFTPListLoaded
    {
        get
        {
            return this._loader.IsFTPListLoaded;
        }
    }

    ~ResourceStation()
    {
        this._loader = null;
    }

    /// <summary>
    /// 更新資源
    /// </summary>
    public void Update()
    {
        this._loader.Update();
    }

    /// <summary>
    /// 資源是否都下載完畢
    /// </summary>
    public bool IsUpdateInfoReady
    {
        get
        {
            return this._loader.IsUpdateInfoReady;
        }
    }

    /// <summary>
    /// 是否需要提示更新資料。如果否資料為自動載入的
    /// </summary>
    public bool IsNeedToUpdate
    {
        get
        {
            // Always false, so callers never prompt and queued data loads on its own.
            return false; //舊邏輯 這裡不處理更新
        }
    }
    /// <summary>
    /// 下載更新資訊
    /// </summary>
    public void DownloadUpdateInfo()
    {
        this._loader.DownloadUpdateInfo();
    }

    /// <summary>
    /// add download 
    /// </summary>
    /// <param name="onFinish"></param>
    /// <param name="type"></param>
    /// <param name="fileName"></param>
    public bool AddDownload(OnLoadFinish onFinish, ResourceFileKind type, string fileName)
    {
        // Passes flag 0, the same value ResourceLoader's shorter overload uses.
        return this._loader.AddDownload(onFinish, 0, type, fileName);
    }

    /// <summary>
    /// AddDownload
    /// </summary>
    /// <param name="onFinish"></param>
    /// <param name="flag"></param>
    /// <param name="type"></param>
    /// <param name="fileName"></param>
    public bool AddDownload(OnLoadFinish onFinish, int flag, ResourceFileKind type, string fileName)
    {
        return this._loader.AddDownload(onFinish, flag, type, fileName);
    }

    /// <summary>
    /// 取得目前的下載項目
    /// </summary>
    public DownloadingProcess GetCurrentProcess()
    {
        // Returns the first not-yet-marked item among the first two queue slots, or null, rather
        // than the item WorkingProcess is running.
        return this._loader.GetNotWorkingProcess();
    }
}
