using System;

/// <summary>
/// One row of the achievement table.
/// </summary>
[Serializable]
public class AchievementData
{
    public ushort ID;
    /// <summary>
    /// String table id of the name.
    /// </summary>
    public uint Name;
    /// <summary>
    /// String table id of the description.
    /// </summary>
    public uint Descript;
    public EnumState.enumAchievementFlag Type;
    public uint Request;
    public EnumState.enumAchievementRewardFlag RewardType;
    public int RewardAmount;
    /// <summary>
    /// For a penguin reward, the index in PenguinOpenList.
    /// </summary>
    public int RewardPrams;
}
