// Items in battle: select, cancel, switch, and each item's effect, stock and saved counters.
using UnityEngine;
using Xunit;

public class ItemTests
{
    [Fact]
    public void ItemsAreSelectedUsedSpentAndSaved()
    {
        TestScene.Start();
        // The counts are set before BattleScene.Start so the battle reads them into its items:
        // index 0 is fish, 1 is broom and 2 is whistle.
        GameMain.saveData.DoubleFish = 2;
        GameMain.saveData.Broom = 1;
        GameMain.saveData.Whistle = 1;
        BattleScene.Start();
        BattleMain main = BattleMain.Inst;
        // The fish tile is placed with 3 as its last argument and ends with 6 points once doubled.
        AbstractTile fish = BattleScene.Put<FishTile>(2, 1, 3);
        AbstractTile garbage = BattleScene.Put<GarbageTile>(3, 3, 0);
        AbstractTile normal = BattleScene.Put<NormalTile>(4, 0, 0);

        // Select, cancel with the same button, select again and switch to another item.
        Host.Run("UI003_Battle.ItemUse UI Root/UI003_Battle/ResetTweens/Item/Fish");
        Assert.Equal(EnumState.enumItemUseState.Select, main.ItemUseState);
        Assert.Same(main.ItemCollection[0], main.ItemCurrentUse);
        Host.Run("UI003_Battle.ItemUse UI Root/UI003_Battle/ResetTweens/Item/Fish");
        Assert.Equal(EnumState.enumItemUseState.None, main.ItemUseState);
        Host.Run("UI003_Battle.ItemUse UI Root/UI003_Battle/ResetTweens/Item/Fish");
        // Pressing another item while one is selected switches the selection without first
        // cancelling it.
        Host.Run("UI003_Battle.ItemUse UI Root/UI003_Battle/ResetTweens/Item/Broom");
        Assert.Equal(EnumState.enumItemUseState.Select, main.ItemUseState);
        Assert.Same(main.ItemCollection[1], main.ItemCurrentUse);

        // The broom ignores a normal tile and turns garbage into a normal tile.
        main.TileClick(normal.transform);
        Assert.Equal(EnumState.enumItemUseState.Select, main.ItemUseState);
        main.TileClick(garbage.transform);
        Assert.Equal(EnumState.enumItemUseState.Using, main.ItemUseState);
        Host.Wait(1f);
        Assert.IsType<NormalTile>(main.Tiles[3][3]);
        Assert.Equal(EnumState.enumItemUseState.None, main.ItemUseState);
        // Game time runs again after the use, and the broom count drops to 0 both in the save and
        // on its label.
        Assert.True(main.IsGameTimeContinue);
        Assert.Equal(0, GameMain.saveData.Broom);
        Assert.Equal("0", TestScene.Text("UI Root/UI003_Battle/ResetTweens/Item/Broom/Label"));

        // Double fish doubles the fish's points.
        Host.Run("UI003_Battle.ItemUse UI Root/UI003_Battle/ResetTweens/Item/Fish");
        main.TileClick(fish.transform);
        Host.Wait(1f);
        Assert.Equal(6, fish.TakeScore());
        // The fish count goes from 2 to 1.
        Assert.Equal(1, main.ItemCollection[0].TakeAmount());
        Assert.Equal("1", TestScene.Text("UI Root/UI003_Battle/ResetTweens/Item/Fish/Label"));

        // The whistle aims at the enemy and drives it away.
        main.EnemyCollection[4] = new Seal();
        main.EnemyCollection[4].EnemyAppear();
        Host.Run("UI003_Battle.ItemUse UI Root/UI003_Battle/ResetTweens/Item/Whistle");
        Assert.True(UI003_Battle.Inst.transform.Find("Monster/4/Button/Aim").gameObject.activeSelf);
        Host.Run("UI003_Battle.ItemUseAimEnemySelect 4");
        Host.Wait(1f);
        // Once the enemy is driven away, the slot holds a plain AbstractEnemy and its UI is
        // hidden.
        Assert.Equal(typeof(AbstractEnemy), main.EnemyCollection[4].GetType());
        Assert.False(UI003_Battle.Inst.transform.Find("Monster/4").gameObject.activeSelf);
        Assert.Equal(0, main.ItemCollection[2].TakeAmount());
        Assert.Equal(EnumState.enumItemUseState.None, main.ItemUseState);

        // Every use is saved: the counts are 1, 0 and 0, and the total of 3 uses matches in both
        // the save and the stage.
        PlayerSaveData saved = SaveLoadData.LoadData();
        Assert.Equal(1, saved.DoubleFish);
        Assert.Equal(0, saved.Broom);
        Assert.Equal(0, saved.Whistle);
        Assert.Equal(3u, saved.ItemUseAmount);
        Assert.Equal(3, main.Stage.TakeItemUseAmount());
    }
}
