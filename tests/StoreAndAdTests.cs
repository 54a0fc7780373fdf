// The store and its purchases, achievements and their rewards, rewarded ads.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreAndAdTests
{
    [Fact]
    public void StoreListsSevenProductsRefusesUnpaidAndGrantsAPaidPack()
    {
        TestScene.Start();
        // No init callback is set right after Start.
        Assert.Null(IAPManager.Inst.onIAPInitComplete);
        Transform grid = GameObject.Find(TestScene.Login + "StoreContent/Bot/Objects/UIGrid").transform;

        // Offline, OpenStore shows the billboard message and builds no product rows.
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Run("UI001_Login.OpenStore");
        Assert.Equal("No internet connection.", TestScene.Text(TestScene.Billboard));
        Assert.Equal(0, grid.childCount);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.Run("UI001_Login.OpenStore");
        Assert.True(GameObject.Find(TestScene.Login + "StoreContent").activeSelf);
        // Seven rows, each found by product ID. The price label is compared with
        // GetlocalizedPrice, and GetChild(4) relies on the row order.
        Assert.Equal(7, grid.childCount);
        Transform heart = grid.Find(IAPManager.PRODUCT_HEART_5);
        Assert.Equal("Heart", heart.Find("Name").GetComponent<UILabel>().text);
        Assert.Equal("Restores energy.", heart.Find("Description").GetComponent<UILabel>().text);
        Assert.Equal(IAPManager.Inst.GetlocalizedPrice(IAPManager.PRODUCT_HEART_5), heart.Find("Price").GetComponent<UILabel>().text);
        Assert.Equal("Broom", grid.GetChild(4).Find("Name").GetComponent<UILabel>().text);
        Host.Run("UI001_Login.StoreTweenEnd");

        Host.Run("UI001_Login.IAPBuy " + IAPManager.PRODUCT_BROOM_15);
        // After an unpaid purchase and a 0.6 s wait, the preloading cover is hidden and no brooms
        // are granted.
        Host.Wait(0.6f);
        Assert.False(GameObject.Find("UI Root/UI000_Common/Preloading").activeSelf);
        Assert.Equal(0, GameMain.saveData.Broom);
        Assert.Equal("0", TestScene.Text(TestScene.Login + "Top/Broom/Label"));

        try
        {
            // The flag is reset in finally so a throwing purchase cannot leave later tests paid.
            // Broom 15 and whistle 6 then show in the labels and in saved data, and DoubleFish
            // stays 0.
            FakeStore.PurchasesPay = true;
            Host.Run("UI001_Login.IAPBuy " + IAPManager.PRODUCT_BROOM_15);
            Host.Run("UI001_Login.IAPBuy " + IAPManager.PRODUCT_WHISTLE_6);
        }
        finally
        {
            FakeStore.PurchasesPay = false;
        }
        Assert.Equal("15", TestScene.Text(TestScene.Login + "Top/Broom/Label"));
        Assert.Equal("6", TestScene.Text(TestScene.Login + "Top/Whistle/Label"));
        PlayerSaveData saved = SaveLoadData.LoadData();
        Assert.Equal(15, saved.Broom);
        Assert.Equal(6, saved.Whistle);
        Assert.Equal(0, saved.DoubleFish);
    }

    [Fact]
    public void AchievementsRecordCompletionDrawProgressAndRewardOnce()
    {
        TestScene.Start();
        // These values make achievements 1, 2 and 7 complete: 3 of 9, shown as 33%. Row 3 shows 25
        // at fill 0.5, so its goal is 50.
        GameMain.saveData.HighScore = 1200;
        GameMain.saveData.HighLevel = 5;
        GameMain.saveData.ClearGarbageAmount = 25;
        GameMain.saveData.ADViewAmount = 5;
        GameMain.Inst.EnergyMinus(7);
        Host.Run("UI001_Login.OpenAchievement");

        Assert.True(GameObject.Find(TestScene.Login + "AchieveContent").activeSelf);
        Assert.Equal(new List<ushort> { 1, 2, 7 }, SaveLoadData.LoadData().AchievementCompleteList);
        Assert.Equal("3/9(33%)", TestScene.Text(TestScene.Login + "AchieveContent/Top/Count"));
        string rows = TestScene.Login + "AchieveContent/Bot/Objects/UIGrid/";
        Assert.Equal("25", TestScene.Text(rows + "3/Bar/Label"));
        Assert.Equal(0.5f, GameObject.Find(rows + "3/Bar/Bar_Mid").GetComponent<UISprite>().fillAmount);
        Assert.Equal("Complete", TestScene.Text(rows + "1/Complete"));
        Assert.Equal("icon_27", GameObject.Find(rows + "1/Present").GetComponent<UISprite>().spriteName);

        // Row 1 is taken twice but rewarded once, row 3 is not complete, and row 7 is. Together
        // they give 3 brooms and 8 energy, and row 1's icon changes to icon_28.
        Host.Run("UI001_Login.TakeAchievementReward " + rows + "1");
        Host.Run("UI001_Login.TakeAchievementReward " + rows + "1");
        Host.Run("UI001_Login.TakeAchievementReward " + rows + "3");
        Host.Run("UI001_Login.TakeAchievementReward " + rows + "7");
        Assert.Equal(3, GameMain.saveData.Broom);
        Assert.Equal("3", TestScene.Text(TestScene.Login + "Top/Broom/Label"));
        Assert.Equal(0, GameMain.saveData.Whistle);
        Assert.Equal(8, GameMain.saveData.Energy);
        Assert.Equal("icon_28", GameObject.Find(rows + "1/Present").GetComponent<UISprite>().spriteName);

        // Reward states follow the completion list order 1, 2, 7, with row 2 not yet taken.
        Assert.Equal(new List<bool> { true, false, true }, SaveLoadData.LoadData().AchievementRewardState);

        // Row 2's reward opens penguin index 1 in the saved list.
        Host.Run("UI001_Login.TakeAchievementReward " + rows + "2");
        Assert.True(SaveLoadData.LoadData().PenguinOpenList[1]);
        Host.Run("UI001_Login.CloseAchievement");
        // The panel is hidden only after CloseAchievementEnd.
        Host.Run("UI001_Login.CloseAchievementEnd");
        Assert.False(GameObject.Find(TestScene.Login + "AchieveContent").activeSelf);
    }

    [Fact]
    public void FinishedAdGrantsOneRewardAndCountsAView()
    {
        TestScene.Start();
        // Energy is lowered by 5 so that an energy reward has room.
        GameMain.Inst.EnergyMinus(5);
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Run("UI001_Login.ADView");
        Assert.Equal("No internet connection.", TestScene.Text(TestScene.Billboard));
        // Offline, no view is counted.
        Assert.Equal(0u, GameMain.saveData.ADViewAmount);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        for (int i = 0; i < 3; i++)
        {
            Host.Run("UI001_Login.ADView");
        }
        PlayerSaveData saved = SaveLoadData.LoadData();
        Assert.Equal(3u, saved.ADViewAmount);
        // Three finished ads count three views. Only the sum over the four items is checked, since
        // the test does not fix which item each ad grants.
        Assert.Equal(8, saved.Broom + saved.Whistle + saved.DoubleFish + saved.Energy);
        Assert.Equal(saved.Energy.ToString(), TestScene.Text(TestScene.Login + "Top/Heart/Label"));
        Assert.Equal(saved.Broom.ToString(), TestScene.Text(TestScene.Login + "Top/Broom/Label"));
        Assert.True(GameObject.Find("UI Root/UI000_Common/Received").activeSelf);
        Assert.True(GameObject.Find(TestScene.Login + "Top/Ad").activeSelf);
    }
}
