/*
 * Wraps one queued download. It holds the DownloadInfo, builds the URL from the host root plus a
 * type-specific relative path, starts a WWW request in Work, and reports completion, error kind
 * and the callback. Its state is two timestamps: SetHandlingFlag sets the start time, and IsDone
 * sets the finish time the first time it sees the request complete; IsWorking and AlreadyWorked
 * read from them. The owner works it, polls IsDone, calls NotifyCallers and then FreeWWWComponent,
 * after which WWWComponent is null.
 */
using System.IO;
using UnityEngine;


public class DownloadingProcess
{
    /// <summary>
    /// 下載目標資訊
    /// </summary>
    private DownloadInfo _info;

    /// <summary>
    /// 下載緩衝存檔
    /// </summary>
    private WWW _wwwComponent;

    /// <summary>
    /// 開始處理時間
    /// </summary>
    private float _startDownloadingTime;

    /// <summary>
    /// 完成下載時間
    /// </summary>
    private float _finishDownloadingTime;
    /// <summary>
    /// 下載錯誤號碼
    /// </summary>
    private WWWErrorType _errorType = WWWErrorType.None;

    public DownloadingProcess(DownloadInfo info)
    {
        this._info = info;

        // Every kind except Common has its file name lowercased, so later path building and
        // duplicate checks see lowercase names; Common names keep their case.
        if (info.Type != ResourceFileKind.Common)
        {
            this._info.FileName = this._info.FileName.ToLower();
        }

        this._startDownloadingTime = 0;
        this._finishDownloadingTime = 0;
    }

    public int Priority
    {
        get
        {
            // Any exception while reading the info's priority falls back to 0.
            try
            {
                return this._info.Priority;
            }
            catch
            {
                return 0;
            }
        }
        set
        {
            this._info.Priority = value;
        }
    }

    /// <summary>
    /// 是否已經正在下載啦
    /// </summary>
    public bool IsWorking
    {
        get
        {
            // Working means marked as started but not yet finished; a zero start time reads as
            // never started.
            if (this._startDownloadingTime > 0 && _finishDownloadingTime == 0)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 已經工作過?
    /// </summary>
    public bool AlreadyWorked
    {
        get
        {
            if (this._startDownloadingTime > 0)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 標記成正在工作
    /// </summary>
    public void SetHandlingFlag()
    {
        // One second is added to Time.time so the stamp is above zero even at time 0, which
        // AlreadyWorked and IsWorking rely on.
        this._startDownloadingTime = Time.time + 1f;
    }

    /// <summary>
    /// 開始工作
    /// </summary>
    public void Work()
    {
        CommonFunction.DebugMsg(" 下載開始  Work() : " + this.URL);

        this._wwwComponent = new WWW(this.URL);
    }

    /// <summary>
    /// 是否為 AssetBundle
    /// </summary>
    public bool IsAssetBundle
    {
        get
        {
            return DownloadingProcess.CheckIsAssetBundle(this._info.Type);
        }
    }

    public static bool CheckIsAssetBundle(ResourceFileKind type)
    {
        EnumResourceConfig store = type.RetrieveEnum<EnumResourceConfig>();
        // Only kinds whose configured extension is exactly ".unity3d" count as asset bundles; the
        // attribute stores extensions lowercased.
        return (store.Extension == ".unity3d");
    }

    /// <summary>
    /// 已經工作完成的 flag
    /// </summary>
    public bool IsDone
    {
        get
        {
            try
            {
                // Once a finish time has been recorded, the answer stays true without touching the
                // request again.
                if (false == CommonFunction.ValueEqual(this._finishDownloadingTime, 0))
                {

                    return true;
                }
                else if (null == this._wwwComponent)
                {
                    return false;
                }
                else if (false == this._wwwComponent.isDone)
                {
                    return false;
                }
                else if (string.IsNullOrEmpty(this._wwwComponent.error) &&
                    false == CommonFunction.ValueEqual(1.0f, this._wwwComponent.progress))
                {
                    return false;
                }

                // The first true result stamps the finish time, which also ends IsWorking.
                this._finishDownloadingTime = Time.time;
                return true;
            }
            catch (System.Exception e)
            {
                CommonFunction.DebugError("ResourceProcess.IsDone, " + e.Message);
                return false;
            }
        }
    }
    /// <summary>
    /// Info 資訊
    /// </summary>
    public DownloadInfo Info
    {
        get { return this._info; }
    }

    /// <summary>
    /// 取得下載錯誤號碼
    /// </summary>
    public WWWErrorType GetErrorType
    {
        get
        {
            try
            {
                // The kind is recomputed on every read: no request gives AccessFailed, a null or
                // empty error gives None, a message containing "404" or "Couldn't open file" gives
                // NotFound, and anything else gives AccessFailed.
                if (null == this._wwwComponent)
                {
                    this._errorType = WWWErrorType.AccessFailed;
                }
                else if (null == this._wwwComponent.error)
                {
                    this._errorType = WWWErrorType.None;
                }
                else if (string.Empty == this._wwwComponent.error)
                {
                    this._errorType = WWWErrorType.None;
                }
                else if (this._wwwComponent.error.Contains("404"))
                {
                    this._errorType = WWWErrorType.NotFound;
                }
                else if (this._wwwComponent.error.Contains("Couldn't open file"))
                {
                    this._errorType = WWWErrorType.NotFound;
                }
                else
                {
                    this._errorType = WWWErrorType.AccessFailed;
                }
            }
            catch
            {
                this._errorType = WWWErrorType.AccessFailed;
            }

            return this._errorType;
        }
    }

    /// <summary>
    /// FileHost
    /// </summary>
    public FileHostInfo FileHost
    {
        set
        {
            this._info.Host = value;
        }
    }

    /// <summary>
    /// 下載後的WWW
    /// </summary>
    public WWW WWWComponent
    {
        get
        {
            return this._wwwComponent;
        }
    }

    /// <summary>
    /// 釋放 Component
    /// </summary>
    public void FreeWWWComponent(bool isUnloadInstance)
    {
        try
        {
            if (null != this._wwwComponent)
            {
                // A bundle is unloaded only when the request has a null error and actually
                // produced one; isUnloadInstance is passed straight to AssetBundle.Unload.
                if (IsAssetBundle)
                {
                    if (null == this._wwwComponent.error &&
                        null != this._wwwComponent.assetBundle)
                    {
                        this._wwwComponent.assetBundle.Unload(isUnloadInstance);
                    }
                }
            }

            return;
        }
        catch (System.Exception e)
        {
            CommonFunction.DebugWarning(string.Format("try to unload assetbundle {0} error!!\n{1}\n{2}",
                this._wwwComponent.url,
                e.Message,
                e.StackTrace));
            return;
        }
        finally
        {
            // The finally block runs after both the normal return and the catch, so the field is
            // cleared on every path; Dispose is called only when the error is null or empty.
            if (null != this._wwwComponent &&
                string.IsNullOrEmpty(this._wwwComponent.error))
            {
                this._wwwComponent.Dispose();
            }
            this._wwwComponent = null;
        }
    }

    /// <summary>
    /// URL
    /// </summary>
    public string URL
    {
        get
        {
            string basePath = string.Empty;
            // Without a host the URL is just the relative path.
            if (null != this._info.Host)
            {
                basePath = this._info.Host.RootPath;
            }
            return basePath + this.RelatedPath;
        }
    }

    /// <summary>
    /// 取得資源相對路徑
    /// </summary>
    public string RelatedPath
    {
        get
        {
            return GetRelatedPath(this._info.Type, this._info.FileName);
        }
    }

    public static string GetRelatedPath(ResourceFileKind type, string fileName)
    {
        EnumResourceConfig store = type.RetrieveEnum<EnumResourceConfig>();

        CommonFunction.RetrieveFileNameWithExt(type, ref fileName);

        // JSON and XML data get a query value taken from the current time in binary form, so two
        // requests for the same table produce different URLs.
        if (type == ResourceFileKind.JSONData ||
            type == ResourceFileKind.XMLData)
        {
            return store.Path + fileName + string.Format("?file={0}", System.DateTime.Now.ToBinary());
        }
        else
        {
            return store.Path + fileName;
        }
    }

    /// <summary>
    /// 取得「含副檔名」檔案名稱
    /// </summary>
    public string ExtFileName
    {
        get
        {
            string tmpName = this._info.FileName;

            CommonFunction.RetrieveFileNameWithExt(this._info.Type, ref tmpName);

            return tmpName;
        }
    }

    /// <summary>
    /// 通知呼叫者
    /// </summary>
    public void NotifyCallers()
    {
        DownloadInfo info = this.Info;

        // Without a callback nothing is reported and an error is logged instead.
        if (info.OnLoaded == null)
        {
            CommonFunction.DebugError("Info.OnLoaded == null");
            return;
        }

        // The callback receives the live WWW, so it must read the results before FreeWWWComponent
        // clears it.
        this.Info.OnLoaded.Invoke(
            this.WWWComponent,
            this.GetErrorType,
            this.Info);
    }

    /// <summary>
    /// 取出「不含副檔名」檔案名稱
    /// </summary>
    public string NoExtFileName
    {
        get
        {
            // Uses the stored name without adding the type extension and keeps only the last
            // segment, so "ui/main" gives "main".
            return Path.GetFileNameWithoutExtension(this._info.FileName);
        }
    }

    /// <summary>
    /// 設定 Version
    /// </summary>
    /// <param name="version"></param>
    public void SetVersion(int version)
    {
        this._info.Version = version;
    }

}
