/*
 * Records relative paths of downloads and refuses repeats. AddItem logs and returns false when the
 * path is already present; otherwise it appends the path and returns true.
 */
using System.Collections.Generic;


/// <summary>
/// 紀錄下載過的資料
/// </summary>
public class DownloadingRecorder
{
    /// <summary>
    /// 項目
    /// </summary>
    private List<string> _items;

    /// <summary>
    /// 建構
    /// </summary>
    public DownloadingRecorder()
    {
        this._items = new List<string>();
    }

    /// <summary>
    /// 紀錄
    /// </summary>
    /// <param name="item"></param>
    public bool AddItem(DownloadingProcess item)
    {
        string itemPath = item.RelatedPath;

        // Matching is on RelatedPath, which for JSON and XML carries a time-based query, so two
        // such entries rarely compare equal.
        if (this._items.Contains(itemPath))
        {
            CommonFunction.DebugMsg("重複紀錄下載檔案 : " + itemPath);
            return false;
        }

        this._items.Add(itemPath);

        return true;
    }

    /// <summary>
    /// 項目數量
    /// </summary>
    public int ItemNum
    {
        get
        {
            if (null == this._items)
            {
                return 0;
            }

            return this._items.Count;
        }
    }

    /// <summary>
    /// 清除項目清單
    /// </summary>
    public void Clear()
    {
        this._items.Clear();
    }
}
