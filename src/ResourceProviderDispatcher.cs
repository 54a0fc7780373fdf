/*
 * Chooses the file host used for downloads. SetConfig keeps the whole server group, gathers the
 * GameFile hosts that share the lowest Order, and picks one of them at random as the default. Find
 * and Find_K both return that default whatever their arguments are, and return null until a config
 * with a GameFile host has arrived.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 資源管理者
/// </summary>
class ResourceProviderDispatcher
{
    #region Locals

    /// <summary>
    /// 檔案伺服器群
    /// </summary>
    private FileServerGroup _fileServerGroup;
    /// <summary>
    /// Remains null until SetConfig finds at least one GameFile host.
    /// </summary>
    private FileHostInfo _defaultGameFile;
    /// <summary>
    /// 預設值
    /// </summary>
    public ResourceProviderDispatcher()
    {
        this._defaultGameFile = null;
    }

    #endregion


    /// <summary>
    /// 依據狀況取出伺服器資訊
    /// </summary>
    public FileHostInfo Find(
            ResourceFileKind type,
            string fileName,
            int version)
    {

        return this._defaultGameFile;
    }

    public FileHostInfo Find_K()
    {
        return this._defaultGameFile;
    }
    /// <summary>
    /// 設定 Config
    /// </summary>
    /// <param name="config"></param>
    internal void SetConfig(FileServerGroup config)
    {
        if (null == config)
        {
            CommonFunction.DebugMsg("ResourceProviderDispatcher config = null");
            return;
        }

        this._fileServerGroup = config;
        // Reset before scanning, so a new config without GameFile hosts leaves null rather than
        // the previous choice.
        this._defaultGameFile = null;

        List<FileHostInfo> fileList = new List<FileHostInfo>();

        for (int i = 0; i < this._fileServerGroup.ServerList.Count; i++)
        {
            if (this._fileServerGroup.ServerList[i].Kind == FileHostKind.GameFile)
            {
                if (this._defaultGameFile == null)
                {
                    this._defaultGameFile = this._fileServerGroup.ServerList[i];
                    fileList.Clear();
                    fileList.Add(this._defaultGameFile);
                }
                else if (this._defaultGameFile.Order > this._fileServerGroup.ServerList[i].Order)
                {
                    this._defaultGameFile = this._fileServerGroup.ServerList[i];
                    fileList.Clear();
                    fileList.Add(this._defaultGameFile);
                }
                else if (this._defaultGameFile.Order == this._fileServerGroup.ServerList[i].Order)
                {
                    fileList.Add(this._fileServerGroup.ServerList[i]);
                }
            }
        }
        if (fileList.Count == 0)
        {
            CommonFunction.DebugMsg("ResourceProviderDispatcher no game file server");
            return;
        }
        // Integer Random.Range excludes the upper bound, so every index from 0 to Count-1 can be
        // picked.
        this._defaultGameFile = fileList[UnityEngine.Random.Range(0, fileList.Count)];

        CommonFunction.DebugMsg("_defaultGameFile : " + this._defaultGameFile.Name);
    }

    /// <summary>
    /// Config 已經被 ready??
    /// </summary>
    public bool IsConfigReady
    {
        // Ready only means a non-null group arrived; it may still contain no GameFile host.
        get { return (null != this._fileServerGroup); }
    }
}
