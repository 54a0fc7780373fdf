/*
 * Fetches the server list and the update info document, decides which data tables need downloading
 * by comparing against a copy cached in persistent storage, and runs a priority queue of downloads
 * one at a time. DownloadUpdateInfo starts a coroutine that configures the host dispatcher, loads
 * unchanged tables from disk and queues the rest through AddUpdateFiles. Update, called each frame
 * by the owner, starts WorkingProcess on the queue front whenever nothing is running; that
 * coroutine picks a host, polls the request, notifies the callback and removes the item.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

/// <summary>
/// 專門管理檔案下載與下載後的檔案快取
/// </summary>
public class ResourceLoader
{
    /// <summary>
    /// FTP IP (預設資料)
    /// </summary>
    public const string DEFAULT_FTP_IP = "";
    /// <summary>
    /// FTP HEAD
    /// </summary>
    public const string FTP_HEAD = "http";
    /// <summary>
    /// File host address (host[:port]) of filehostlist.xml and update_info.xml
    /// </summary>
    public static string FileHostAddress = "203.0.113.10";
    #region Locals

    /// <summary>
    /// 允許的下載佇列最大數量
    /// 同時下載佇列數量
    /// </summary>
    private const int MAX_PROCESS_QUEUE_NUM = 2;
    /// <summary>
    /// 預設 priority
    /// </summary>
    private const int DEFAULT_PRIORITY = 1;


    /// <summary>
    /// 是否正在更新資訊
    /// </summary>
    private bool _isUpdating = false;
    /// <summary>
    /// 是否下載好 FTP 清單
    /// </summary>
    private bool _isFTPListLoaded = false;
    /// <summary>
    /// 資源商人
    /// </summary>
    private ResourceProviderDispatcher _providerDispacher;
    /// <summary>
    /// 佇列
    /// </summary>
    private PriorityQueue<DownloadingProcess> _queue;
    /// <summary>
    /// 正在處理的佇列
    /// </summary>
    private DownloadingProcess _currentWorkingProcess;

    /// <summary>
    /// Names of tables to download, cleared and rebuilt on each update info pass.
    /// </summary>
    public List<string> DataList = new List<string>();

    #endregion

    #region Constructors/Destructors

    public ResourceLoader()
    {
        this._providerDispacher = new ResourceProviderDispatcher();
        this._queue = new PriorityQueue<DownloadingProcess>();
    }
    /// <summary>
    /// IsFTPListLoaded
    /// </summary>
    public bool IsFTPListLoaded
    {
        get { return this._isFTPListLoaded; }
    }

    ~ResourceLoader()
    {
    }
    #endregion

    #region Methods

    /// <summary>
    /// 更新資料
    /// </summary>
    public void Update()
    {
        if (null == this._queue)
        {
            return;
        }

        if (null == this._queue.Front)
        {
            return;
        }

        if (null == this._currentWorkingProcess)
        {
            // StartCoroutine runs the coroutine up to its first yield immediately, so
            // _currentWorkingProcess is already set by the next Update call.
            CorutineInstance.Inst.StartCoroutine(this.WorkingProcess(this._queue.Front));
        }
    }

    /// <summary>
    /// 是否為檢查更新的階段
    /// </summary>
    public bool IsUpdating
    {
        get { return this._isUpdating; }
        set { this._isUpdating = value; }
    }

    /// <summary>
    /// 資源都下載完成的標記
    /// </summary>
    public bool IsUpdateInfoReady
    {
        get;
        protected set;
    }

    /// <summary>
    /// 下載資料
    /// </summary>
    public void DownloadUpdateInfo()
    {
        CorutineInstance.Inst.StartCoroutine(this.DoDownloadFileServerList());
    }

    /// <summary>
    /// 執行 下載FTP設定檔
    /// </summary>
    protected IEnumerator DoDownloadFileServerList()
    {
        #region FTP清單

        string path = "http://" + FileHostAddress + "/chess/filehostlist.xml";

        string text = string.Empty;

        CommonFunction.DebugMsg(string.Format("自 " + path + " 下載FTP伺服器清單", path));

        WWW com = new WWW(path);
        // Yielding the WWW suspends the coroutine until the request finishes.
        yield return com;

        // On failure the coroutine stops here, leaving IsFTPListLoaded false and nothing queued.
        if (!string.IsNullOrEmpty(com.error))
        {
            CommonFunction.DebugError("Download failed: " + path + " " + com.error);
            com.Dispose();
            yield break;
        }

        text = com.text;
        com.Dispose();
        com = null;

        // SetConfig runs before the flag is set, so a true IsFTPListLoaded means the dispatcher
        // has already received the list; a null result is logged and ignored by SetConfig.
        FileServerGroup group = DataUtility.DeserializeObject<FileServerGroup>(text);
        this._providerDispacher.SetConfig(group);
        this._isFTPListLoaded = true;

        CommonFunction.DebugMsg(" FTP伺服器清單下載完畢");
        #endregion

        #region 最新更新版本狀態檔
        string path_info = "http://" + FileHostAddress + "/chess/update_info.xml";
        const string info_FileName = "update_info.xml";

        string updateInfoText = string.Empty;

        CommonFunction.DebugMsg(string.Format("自 " + path_info + " 下載資料表清單", path_info));

        WWW updateInfoRequest = new WWW(path_info);
        yield return updateInfoRequest;

        if (!string.IsNullOrEmpty(updateInfoRequest.error))
        {
            CommonFunction.DebugError("Download failed: " + path_info + " " + updateInfoRequest.error);
            updateInfoRequest.Dispose();
            yield break;
        }

        updateInfoText = updateInfoRequest.text;
        updateInfoRequest.Dispose();
        updateInfoRequest = null;

        UpdateFileInfoList UpdateInfoList = DataUtility.DeserializeObject<UpdateFileInfoList>(updateInfoText);

        CommonFunction.DebugMsg(" 更新檔案列表下載完畢 " );

        DataList.Clear();
        StreamReader fileReader = null;
        string fileName = Application.persistentDataPath + "/" + info_FileName;
        if (!File.Exists(fileName))                                                    // 初次遊戲 讀不到update_info
        {
            CommonFunction.DebugMsg("初次遊戲 建立update_info清單");
            StreamWriter fileWriter = null;
            // The server copy is saved before any table downloads, so the next start compares
            // against these versions even if downloads fail.
            fileWriter = File.CreateText(fileName);
            fileWriter.WriteLine(updateInfoText);
            fileWriter.Close();

            this.IsUpdateInfoReady = false;

            //All data need download
            for (int ix = 0; ix < UpdateInfoList.Datas.Count; ix++)
            {
                DataList.Add(UpdateInfoList.Datas[ix].FileName);
            }
            AddUpdateFiles(DataList);
            this.IsUpdateInfoReady = false;
        }
        else                                                                                        // 非初次 讀update_info 檢查更新項目
        {
            fileReader = new StreamReader(fileName);
            string LocalText = fileReader.ReadToEnd();
            fileReader.Close();
            UpdateFileInfoList localInfoList = DataUtility.DeserializeObject<UpdateFileInfoList>(LocalText);

            if (localInfoList.Datas.Count != UpdateInfoList.Datas.Count)    // 檔案數量不對
            {
                Debug.LogWarning("資料不對 全部加入下載");
                for (int ie = 0; ie < UpdateInfoList.Datas.Count; ie++)
                {
                    DataList.Add(UpdateInfoList.Datas[ie].FileName);                            //All data need download
                }

            }
            else
            {
                // Entries are paired by position, not by name, so both lists must keep the same
                // order; local version 3 against server version 4 at the same index queues that
                // file.
                for (int ie = 0; ie < UpdateInfoList.Datas.Count; ie++)
                {
                    if (localInfoList.Datas[ie].VersionNum < UpdateInfoList.Datas[ie].VersionNum)    //File in update_info and version update.  Download new file
                    {
                        DataList.Add(UpdateInfoList.Datas[ie].FileName);
                    }
                    else
                    {
                        #region 檢查檔案是否遺失,是:加入 DataList ,否:使用舊檔 DataTableManager.Instance.LoadIntoTable
                        StreamReader fileTxtReader = null;
                        string filePath = Application.persistentDataPath + "/" + UpdateInfoList.Datas[ie].FileName + ".json";
                        // A cached file is used only when its resolved path stays inside
                        // persistent storage and it exists; otherwise the table is queued for
                        // download.
                        if (IsInsideFolder(Application.persistentDataPath, filePath) && File.Exists(filePath))   // Local Data File exist. Load to DataTable
                        {
                            fileTxtReader = new StreamReader(filePath);
                            string allText = fileTxtReader.ReadToEnd();
                            fileTxtReader.Close();
                            DataTableManager.Instance.LoadIntoTable(EnumClassValue.GetEnumDataTables(UpdateInfoList.Datas[ie].FileName), allText);
                        }
                        else                                                                    // Local File not exist.  Add to download List
                        {
                            DataList.Add(UpdateInfoList.Datas[ie].FileName);
                            CommonFunction.DebugMsg("檔案遺失..加入下載:" + UpdateInfoList.Datas[ie].FileName);
                        }

                        #endregion
                    }
                }
            }
            // Queueing happens before the cached info is rewritten, and the info is rewritten only
            // when something needed downloading.
            AddUpdateFiles(DataList);
            if (DataList.Count > 0)                             //更新項目 存入update_info        
            {
                CommonFunction.DebugMsg ("偵測到更新  寫入update_info.xml " );
                StreamWriter fileWriter = null;
                fileWriter = File.CreateText(fileName);                 // file in Hard disk
                fileWriter.WriteLine(updateInfoText);
                fileWriter.Close();
                this.IsUpdateInfoReady = false;
            }
        }
        #endregion
        yield break;
    }

    /// <summary>
    /// Resolves both paths to full form and checks that the target starts with the base plus one
    /// separator; a base of "/data" gives root "/data/", so "/data/t.json" passes and
    /// "/database/t.json" fails. Any exception from path handling counts as outside.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        try
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }

    public void AddUpdateFiles(List<string> dataList)
    {
        // Walks every EnumDataTables value and queues a JSON download for each one whose
        // configured file name is in the list, with the enum value as flag so the callback knows
        // which table to fill. Names that match no enum entry are ignored.
        this.IsUpdateInfoReady = true;
        EnumClassValue store = null;
        int flag = 0;
        foreach (EnumDataTables e in Enum.GetValues(typeof(EnumDataTables)))                                //逐一處理EnumTable內容
        {
            store = e.RetrieveEnum<EnumClassValue>();
            if (dataList.Contains(store.FileName))
            {
                flag = (int)e;
                this.AddDownload(this.OnUpdateFileDownloaded, flag, ResourceFileKind.JSONData, store.FileName);
                DataTableManager.Instance.SetFileState(e, ReadDataState.Loading);
            }
        }
    }

    /// <summary>
    /// Download file from server. download callback function
    /// </summary>
    public void OnUpdateFileDownloaded(WWW www, WWWErrorType error, DownloadInfo info)
    {
        ResourceFileKind fileType = info.Type;
        switch (fileType)
        {
            case ResourceFileKind.JSONData:
                {
                    // The flag set in AddUpdateFiles is cast back to the table enum.
                    EnumDataTables tableName = (EnumDataTables)info.Flag;
                    if (error == WWWErrorType.None)
                    {
                        StreamWriter fileWriter = null;

                        string fileName = Application.persistentDataPath + "/" + info.FileName + ".json";
                        CommonFunction.DebugMsg(fileName);
                        // Writing is skipped for a name that resolves outside persistent storage,
                        // but the table is still loaded from the downloaded text.
                        if (IsInsideFolder(Application.persistentDataPath, fileName))
                        {
                            fileWriter = File.CreateText(fileName);
                            fileWriter.WriteLine(www.text);
                            fileWriter.Close();
                        }

                        DataTableManager.Instance.LoadIntoTable(tableName, www.text);
                    }
                    else
                    {
                        // update_info.xml already lists the new version, so an older cached file is
                        // dropped to be downloaded again on the next update.
                        string fileName = Application.persistentDataPath + "/" + info.FileName + ".json";
                        if (IsInsideFolder(Application.persistentDataPath, fileName))
                        {
                            File.Delete(fileName);
                        }
                        DataTableManager.Instance.LoadTableError(tableName, error);
                    }

                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// Any reply, whether it succeeded or failed, marks update info as ready.
    /// </summary>
    public void OnUpdateInfoDownloaded(WWW www, WWWErrorType error, DownloadInfo info)
    {
        this.IsUpdateInfoReady = true;
    }
    /// <summary>
    /// 增加下載檔案
    /// </summary>
    /// <returns>
    /// true,新增下載.false,已經正在下載或已經存在
    /// </returns>
    public bool AddDownload(OnLoadFinish onFinish, ResourceFileKind type, string fileName)
    {
        return this.AddDownload(onFinish, 0, type, fileName);
    }

    /// <summary>
    /// 增加下載檔案
    /// </summary>
    public bool AddDownload(OnLoadFinish onFinish, int flag, ResourceFileKind type, string fileName)
    {
        DownloadInfo info;
        info = new DownloadInfo();
        info.Type = type;

        if (type == ResourceFileKind.Common)
        {
            info.FileName = fileName;
            info.FileName = info.FileName.Replace("\\", "/");
            info.FileName = info.FileName.TrimStart('/');
        }
        else
        {
            info.FileName = RestructuringFileName(fileName);
        }

        info.OnLoaded = onFinish;
        info.Host = null;
        info.Flag = flag;

        DownloadingProcess process = new DownloadingProcess(info);

        // Only non-Common kinds are checked for duplicates; Common requests are always queued.
        if (type != ResourceFileKind.Common)
        {
            if (this.IsDuplicatedRequest(process))
            {
                CommonFunction.DebugMsg(" IsDuplicatedRequest : " + fileName);
                return false;
            }
        }

        // Every request gets the same priority.
        this._queue.Enqueue(process, ResourceLoader.DEFAULT_PRIORITY);

        return true;
    }

    /// <summary>
    /// Scans the whole queue and reports a duplicate when an entry has the same name without
    /// extension and the same kind, so names in different folders with the same last segment also
    /// match.
    /// </summary>
    public bool IsDuplicatedRequest(DownloadingProcess checkProcess)
    {
        {
            DownloadingProcess item;
            for (int i = 0; i < this._queue.Count; i++)
            {
                item = this._queue.Item(i);

                if (null == item)
                {
                    continue;
                }

                // 相同的檔名
                if (item.NoExtFileName == checkProcess.NoExtFileName)
                {
                    DownloadInfo info = item.Info;
                    // 相同的類型, 不允許存在
                    if (info.Type == checkProcess.Info.Type)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Drops the extension, joins any folder with '/', and lowercases the result, so
    /// "Data/Item.json" becomes "data/item".
    /// </summary>
    public static string RestructuringFileName(string fileName)
    {
        string dr = Path.GetDirectoryName(fileName);
        string fn = Path.GetFileNameWithoutExtension(fileName);

        string _fileName = string.Empty;

        if (false == string.IsNullOrEmpty(dr))
        {
            _fileName = dr + Path.AltDirectorySeparatorChar + fn;
        }
        else
        {
            _fileName = fn;
        }

        return _fileName.ToLower();
    }

    /// <summary>
    /// 完成該項任務
    /// </summary>
    /// <param name="process"></param>
    private void FinishProcess(DownloadingProcess process)
    {
        if (null == process)
        {
            CommonFunction.DebugError(" FinishProcess : process == null");
            return;
        }

        // 釋放WWW
        process.FreeWWWComponent(true);
        // 移除佇列
        this._queue.Dequeue(process);
    }

    /// <summary>
    /// 取出下一項未處理的 Process
    /// </summary>
    public DownloadingProcess GetNotWorkingProcess()
    {
        DownloadingProcess process = null;

        // Looks only at the first two queue slots and returns the first one not yet marked by
        // SetHandlingFlag, skipping null slots.
        for (int i = 0; i < ResourceLoader.MAX_PROCESS_QUEUE_NUM; i++)
        {
            process = this._queue.Item(i);

            if (null == process)
            {
                continue;
            }

            if (false == process.AlreadyWorked)
            {
                return process;
            }
        }

        return null;
    }

    private IEnumerator WorkingProcess(DownloadingProcess process)
    {
        try
        {
            if (null != this._currentWorkingProcess)
            {
                CommonFunction.DebugMsg(" WorkingProcess error. 下載檔案一次只限定一個 : " + process.ExtFileName);
                yield break;
            }

            if (null == process)
            {
                CommonFunction.DebugMsg(" process is null. ");
                yield break;
            }

            this._currentWorkingProcess = process;

            // A host is chosen only when none is set; AddDownload always leaves it null, so each
            // item gets the dispatcher's current default.
            if (null == process.Info.Host)
            {
                process.FileHost = _providerDispacher.Find(
                    process.Info.Type, process.Info.FileName, process.Info.Version);
            }

            process.Work();
        }
        catch (Exception e)
        {
            CommonFunction.DebugError("ResourceLoader.WorkingProcess. " + e.Message);
        }

        // Polls IsDone once per frame while a request exists.
        while (!process.IsDone)
        {
            if (null != process.WWWComponent)
            {
                yield return null;
            }
        }

        if (process.GetErrorType != WWWErrorType.None)
        {
            CommonFunction.DebugMsg(string.Format("下載失敗 : {0}  ,  略過處理 ", process.Info.FileName));
        }
        else
        {
            CommonFunction.DebugMsg(string.Format("下載完成 : {0}  ,   大小 : {1} ", process.Info.FileName , process.WWWComponent.size));
        }

        // The callback runs before FinishProcess, while the WWW is still readable, and clearing
        // _currentWorkingProcess last lets Update start the next front item.
        process.NotifyCallers();

        this.FinishProcess(process);
        process = null;
        this._currentWorkingProcess = null;
        yield break;
    }
    #endregion
}
