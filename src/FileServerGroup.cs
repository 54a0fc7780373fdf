/*
 * Serializable shapes for the file server list: a group holding host entries.
 * ResourceProviderDispatcher chooses among the GameFile hosts by lowest Order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System;

/// <summary>
/// 檔案伺服器群列表
/// </summary>
[System.Serializable]
public class FileServerGroup
{
    /// <summary>
    /// The initializer gives every new group a list, so code iterating ServerList does not need a
    /// null check.
    /// </summary>
    public List<FileHostInfo> ServerList = new List<FileHostInfo>();
}

/// <summary>
/// 檔案伺服器資訊
/// </summary>
[System.Serializable]
public class FileHostInfo
{
    /// <summary>
    /// RootPath
    /// </summary>
    public string RootPath;
    /// <summary>
    /// 名稱
    /// </summary>
    public string Name;
    /// <summary>
    /// 順序
    /// </summary>
    public int Order;
    /// <summary>
    /// 類型
    /// </summary>
    public FileHostKind Kind;
    /// <summary>
    /// 延遲時間
    /// </summary>
    public int PingValue;
    /// <summary>
    /// 版本號
    /// </summary>
    public float Version;
}
