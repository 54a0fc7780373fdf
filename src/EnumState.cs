using UnityEngine;

public class EnumState
{
    public EnumState()
    {
    }

    #region 常數
    /// <summary>
    /// None is the last member and is never turned on by ShowUI.
    /// </summary>
    public enum UIMember
    {
        /// <summary>
        /// 登入
        /// </summary>
        UI001_Login,
        /// <summary>
        /// 主畫面
        /// </summary>
        UI002_Main,
        /// <summary>
        /// 戰鬥UI
        /// </summary>
        UI003_Battle,
        /// <summary>
        /// 戰鬥背景
        /// </summary>
        UI004_BattleBg,

        None
    }

    /// <summary>
    /// Numbering starts at 1, so a value of 0 matches no achievement.
    /// </summary>
    public enum enumAchievementFlag
    {
        /// <summary>
        /// 高分
        /// </summary>
        HighScore = 1,
        /// <summary>
        /// 最高等級
        /// </summary>
        HighLevel,
        /// <summary>
        /// 清除垃圾數量
        /// </summary>
        ClearGarbage,
        /// <summary>
        /// 企鵝吃魚數量
        /// </summary>
        PenguinEatAmount,
        /// <summary>
        /// 遊戲遊玩次數
        /// </summary>
        GamePlaytAmount,
        /// <summary>
        /// 道具使用次數
        /// </summary>
        ItemUseAmount,
        /// <summary>
        /// 廣告觀看次數
        /// </summary>
        ADViewAmount,
        /// <summary>
        /// 取得企鵝數量
        /// </summary>
        PenguinGetAmount
    }

    /// <summary>
    /// Starts at 1, unlike enumADRewardType, so the same reward has different integer values in the
    /// two enums.
    /// </summary>
    public enum enumAchievementRewardFlag
    {
        /// <summary>
        /// 扫帚
        /// </summary>
        Broom = 1,
        /// <summary>
        /// 哨子
        /// </summary>
        Whistle,
        /// <summary>
        /// 雙倍道具
        /// </summary>
        DoubleFish,
        /// <summary>
        /// 愛心
        /// </summary>
        Heart,
        /// <summary>
        /// 企鵝
        /// </summary>
        Pegnuin
    }
    /// <summary>
    /// Zero-based, and it has no penguin entry, unlike enumAchievementRewardFlag.
    /// </summary>
    public enum enumADRewardType
    {
        /// <summary>
        /// 扫帚
        /// </summary>
        Broom,
        /// <summary>
        /// 哨子
        /// </summary>
        Whistle,
        /// <summary>
        /// 雙倍道具
        /// </summary>
        DoubleFish,
        /// <summary>
        ///　愛心
        /// </summary>
        Heart
    }
    /// <summary>
    /// The values 0 to 2 are item slots; None is set to 99 so it cannot collide with a slot index.
    /// </summary>
    public enum enumItemFlag
    {
        /// <summary>
        /// 雙倍
        /// </summary>
        Fish = 0,
        /// <summary>
        /// 扫帚
        /// </summary>
        Broom,
        /// <summary>
        /// 哨子
        /// </summary>
        Whistle,
        None = 99
    }

    public enum enumItemUseState
    {
        None,
        Select,
        Using
    }

    /// <summary>
    /// The order fixes the integer values; adding a member in the middle renumbers the ones after
    /// it.
    /// </summary>
    public enum enumTileType
    {
        Normal,
        Ice,
        Garbage,
        IceFish,
        Fish
    }
    /// <summary>
    /// 遊戲狀態
    /// </summary>
    public enum enumGameState
    {
        /// <summary>
        /// 初始
        /// </summary>
        Init,
        /// <summary>
        /// 登入
        /// </summary>
        Login,
        /// <summary>
        /// 遊戲戰鬥中
        /// </summary>
        Playing,
        /// <summary>
        /// 遊戲暫停
        /// </summary>
        Pause,
        /// <summary>
        /// 遊戲結束
        /// </summary>
        GameOver
    }

    public enum enumThrowGarbageState
    {
        CountSecond,
        Throw
    }

    public enum enumPenguin
    {
        Normal = 0,
    }

    /// <summary>
    /// 強化板子Class，用於反射
    /// </summary>
    public enum enumPlankClassReflection
    {
        IcePlank,
        IceDoublePlank,
        IceRowAllPlusOnePlank,
        IceColumnAllPlusOnePlank,
    }
    #endregion
}
