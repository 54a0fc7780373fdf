// The data tables load at start-up and give their texts and rows.
using System;
using System.Collections.Generic;
using Xunit;

public class DataTableTests
{
    [Fact]
    public void TablesLoadAtStartUpAndGiveTextsAndRows()
    {
        // Start alone is enough for both tables to report Loaded; no explicit load call is made.
        TestScene.Start();

        Assert.Equal(ReadDataState.Loaded, DataTableManager.Instance.FileStates[EnumDataTables.StringTable]);
        Assert.Equal(ReadDataState.Loaded, DataTableManager.Instance.FileStates[EnumDataTables.AchievementTable]);
        Assert.Equal("Not enough energy.", DataTableManager.GetTableString(4018));
        // An id missing from the string table gives an empty string, while a missing achievement
        // id gives null.
        Assert.Equal(string.Empty, DataTableManager.GetTableString(1));
        Assert.Null(DataTableManager.GetAchievementData(999));

        // Ids 1 to n, each with a name and description text, every flag and reward type, and penguins 1-5 unlockable.
        int amount = DataTableManager.GetAchievementAmount();
        HashSet<EnumState.enumAchievementFlag> flags = new HashSet<EnumState.enumAchievementFlag>();
        HashSet<EnumState.enumAchievementRewardFlag> rewards = new HashSet<EnumState.enumAchievementRewardFlag>();
        HashSet<int> penguins = new HashSet<int>();
        // The ids must run from 1 to amount with no gaps, since a missing id gives null and
        // reading its Name would throw.
        for (uint id = 1; id <= amount; id++)
        {
            AchievementData data = DataTableManager.GetAchievementData(id);
            Assert.NotEqual(string.Empty, DataTableManager.GetTableString(data.Name));
            Assert.NotEqual(string.Empty, DataTableManager.GetTableString(data.Descript));
            flags.Add(data.Type);
            rewards.Add(data.RewardType);
            if (data.RewardType == EnumState.enumAchievementRewardFlag.Pegnuin)
            {
                penguins.Add(data.RewardPrams);
            }
        }
        // Comparing set sizes with the enum sizes checks that every flag and every reward type
        // appears in at least one row.
        Assert.Equal(Enum.GetValues(typeof(EnumState.enumAchievementFlag)).Length, flags.Count);
        Assert.Equal(Enum.GetValues(typeof(EnumState.enumAchievementRewardFlag)).Length, rewards.Count);
        Assert.Equal(new HashSet<int> { 1, 2, 3, 4, 5 }, penguins);
        Assert.Equal("High Scorer", DataTableManager.GetTableString(DataTableManager.GetAchievementData(1).Name));
    }
}
