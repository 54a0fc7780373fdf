/*
 * Holds the player's saved state: item and energy counts, achievement progress, score and play
 * statistics, a counter for new ids, audio and language settings, name and account fields, and
 * energy timestamps. The class is marked Serializable, and its private fields carry SerializeField
 * so Unity's serializer stores them. Those fields are reached through property setters that cap
 * their values. GetNewUid advances the saved counter, so ids keep growing across saves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[Serializable]
[StructLayout(LayoutKind.Sequential)]
public class PlayerSaveData
{
    #region 道具数量属性
	
	[SerializeField] private int _DoubleFish;
	[SerializeField] private int _Broom;
	[SerializeField] private int _Whistle;
    [SerializeField] private int _Energy;
    /// <summary>
    /// Values above CommonConst.GAME_SAVE_ITEM_LIMIT are stored as the limit: with a limit L,
    /// setting L + 5 stores L. There is no lower bound, so negative values are stored as given.
    /// </summary>
    public int DoubleFish { get{ return _DoubleFish; } set { if (value <= CommonConst.GAME_SAVE_ITEM_LIMIT) { _DoubleFish = value; } else{_DoubleFish = CommonConst.GAME_SAVE_ITEM_LIMIT;} } }
	public int Broom { get{ return _Broom; } set { if (value <= CommonConst.GAME_SAVE_ITEM_LIMIT) { _Broom = value; } else{_Broom = CommonConst.GAME_SAVE_ITEM_LIMIT;} } }
	public int Whistle { get{ return _Whistle; } set { if (value <= CommonConst.GAME_SAVE_ITEM_LIMIT) { _Whistle = value; } else{_Whistle = CommonConst.GAME_SAVE_ITEM_LIMIT;} } }
    /// <summary>
    /// Energy follows the same cap, using CommonConst.ENERGY_LIMIT.
    /// </summary>
    public int Energy { get{ return _Energy; } set { if (value <= CommonConst.ENERGY_LIMIT) { _Energy = value; } else { _Energy = CommonConst.ENERGY_LIMIT; } } }

    #endregion

    #region 成就状态表格数据

    //成就达成的列表
    public List<ushort> AchievementCompleteList = new List<ushort>();

    //成就奖励的状态
    public List<bool> AchievementRewardState = new List<bool>();

    #endregion

    #region 结算数值

    [SerializeField] private uint _HighScore;
    [SerializeField] private uint _HighLevel;

    /// <summary>
    /// Every uint is at most uint.MaxValue, so these setters store any assigned value unchanged.
    /// </summary>
    public uint HighScore { get { return _HighScore; } set { if (value <= uint.MaxValue) { _HighScore = value; } else { _HighScore = uint.MaxValue; } } }
    public uint HighLevel { get { return _HighLevel; } set { if (value <= uint.MaxValue) { _HighLevel = value; } else { _HighLevel = uint.MaxValue; } } }

    [SerializeField] private uint _ClearGarbageAmount;
    [SerializeField] private uint _PenguinEatAmount;

    public uint ClearGarbageAmount { get { return _ClearGarbageAmount; } set { if (value <= uint.MaxValue) { _ClearGarbageAmount = value; } else { _ClearGarbageAmount = uint.MaxValue; } } }
    public uint PenguinEatAmount { get { return _PenguinEatAmount; } set { if (value <= uint.MaxValue) { _PenguinEatAmount = value; } else { _PenguinEatAmount = uint.MaxValue; } } }

    [SerializeField] private uint _GamePlaytAmount;
    [SerializeField] private uint _ItemUseAmount;

    public uint GamePlaytAmount { get { return _GamePlaytAmount; } set { if (value <= uint.MaxValue) { _GamePlaytAmount = value; } else { _GamePlaytAmount = uint.MaxValue; } } }
    public uint ItemUseAmount { get { return _ItemUseAmount; } set { if (value <= uint.MaxValue) { _ItemUseAmount = value; } else { _ItemUseAmount = uint.MaxValue; } } }

    [SerializeField] private uint _ADViewAmount;
    public uint ADViewAmount { get { return _ADViewAmount; } set { if (value <= uint.MaxValue) { _ADViewAmount = value; } else { _ADViewAmount = uint.MaxValue; } } }
    #endregion
	
	#region 邮箱数据
	
    /// <summary>
    /// Starts at 1 and is saved with the rest of the data.
    /// </summary>
    public uint UdidGerarator = (uint)1;
	
	#endregion
	
    #region 设备相关

    //已经开启的盟友列表
    public List<bool> PenguinOpenList = new List<bool>();

    /// <summary>
    /// Both audio switches default to on.
    /// </summary>
    public bool BGMState = true;
    public bool SFXState = true;

    //中文繁体 = 0;
    //中文简体 = 1;
    //English = 2;
    public Byte Language = (byte)2; 

    //玩家输入的姓名
    public string PlayerName = string.Empty;

	public string Account = string.Empty;

	public string Password = string.Empty;
    #endregion
	
	public uint GetNewUid()
    {
        // The counter is raised before it is returned, so the first id handed out is 2 and each
        // later call returns one more.
        UdidGerarator += (uint)1;
	    return UdidGerarator;
    }

    public long EnergyLessPointTime;
    public long EnergyRecoverFullTime;

    public long EnergyOffLineTime;
}
