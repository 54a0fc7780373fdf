using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the data tables read from json.
/// </summary>
public class DataTableManager
{
    private static DataTableManager _instance;

    public static DataTableManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DataTableManager();
            }
            return _instance;
        }
    }

    private DataTable<StringData> _stringTable = new DataTable<StringData>();
    private DataTable<AchievementData> _achievementTable = new DataTable<AchievementData>();

    /// <summary>
    /// The last state recorded for each table file.
    /// </summary>
    public Dictionary<EnumDataTables, ReadDataState> FileStates = new Dictionary<EnumDataTables, ReadDataState>();

    public void LoadIntoTable(EnumDataTables table, string text)
    {
        switch (table)
        {
            case EnumDataTables.StringTable:
                _stringTable = JsonUtility.FromJson<DataTable<StringData>>(text);
                break;
            case EnumDataTables.AchievementTable:
                _achievementTable = JsonUtility.FromJson<DataTable<AchievementData>>(text);
                break;
        }
        FileStates[table] = ReadDataState.Loaded;
    }

    public void SetFileState(EnumDataTables table, ReadDataState state)
    {
        FileStates[table] = state;
    }

    public void LoadTableError(EnumDataTables table, WWWErrorType error)
    {
        FileStates[table] = ReadDataState.Error;
        Debug.LogError("LoadTableError: " + table + " " + error);
    }

    /// <summary>
    /// The text of a string id; an empty string for an id no table holds.
    /// </summary>
    public static string GetTableString(uint id)
    {
        foreach (StringData data in Instance._stringTable.Datas)
        {
            if (data.ID == id)
            {
                return data.Text;
            }
        }
        return string.Empty;
    }

    public static int GetAchievementAmount()
    {
        return Instance._achievementTable.Datas.Length;
    }

    /// <summary>
    /// The achievement row of an id; null for an id the table does not hold.
    /// </summary>
    public static AchievementData GetAchievementData(uint id)
    {
        foreach (AchievementData data in Instance._achievementTable.Datas)
        {
            if (data.ID == id)
            {
                return data;
            }
        }
        return null;
    }
}
