/*
 * Holds the game's global state as a scene singleton: the static save data, the penguin roster,
 * shop slots and energy timers. Awake sets things up in a fixed order. It builds penguins from
 * child objects, loads data tables and shop slots, and loads the save (filling guest defaults when
 * there is no player name). It then activates Google Play Games, signs in and enters the lobby,
 * whose coroutine builds the UI panels over several frames and shows login. Energy is spent by
 * EnergyMinus and refilled one point at a time in LateUpdate from stored tick times. Achievement
 * calls update saved counters, report leaderboard scores and save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GameMain : MonoBehaviour
{
    /// <summary>
    /// Set first in Awake; the item, enemy and other classes reach the game through it, so Awake
    /// must have run before they do.
    /// </summary>
    public static GameMain Inst;
    /// <summary>
    /// 玩家存檔
    /// </summary>
    public static PlayerSaveData saveData;

    /// <summary>
    /// 是否已登入GooglePlayService
    /// </summary>
    public bool IsPlayServicesSuccess = false;

    /// <summary>
    /// The panel fields stay null until LoadMainSceneUI creates them, so ShowUI must not run before
    /// that coroutine reaches it.
    /// </summary>
    GameObject _UIRoot = null;
    GameObject _UIMain_Battle = null;
    GameObject _UI000_Common = null;
    GameObject _UI001_Login = null;
    GameObject _UI003_Battle = null;
    [HideInInspector]
    public GameObject _UI004_BattleBg = null;

    [HideInInspector]
    public EnumState.enumGameState GameState = EnumState.enumGameState.Login;
    public List<ShopSlotData> ShopData = new List<ShopSlotData>();
    /// <summary>
    /// Filled in Awake with one penguin per child of PenguinCollection; TakeBattleData picks from
    /// it by index.
    /// </summary>
    public List<AbstractPenguin> PenguinCollection = new List<AbstractPenguin>();
    /// <summary>
    /// Time left until the next energy point; zero means full or not counting, and
    /// GetRecoverEnergyTimerString then returns an empty string.
    /// </summary>
    public TimeSpan EnergyRecoverTimeSpan = new TimeSpan();


    private void Awake()
    {
        Inst = this;
        _UIRoot = GameObject.Find("UI Root");

        // Each child of PenguinCollection must be named by its index. Child 0 becomes Penguin_1,
        // child 1 Penguin_2 and so on through child 5 as Penguin_6; any later child becomes
        // Penguin_1. Each takes the UIAtlas found on its child.
        for (int i = 0; i < transform.Find("PenguinCollection/").childCount; i++)
        {
            if (i == 0)
            {
                var pen = new Penguin_1(new AbstractPenguinData());
                pen.TakeData().AnimationAtlas = transform.Find("PenguinCollection/").Find(i.ToString()).GetComponent<UIAtlas>();
                PenguinCollection.Add(pen);
            }
            else if (i == 1)
            {
                var pen = new Penguin_2(new AbstractPenguinData());
                pen.TakeData().AnimationAtlas = transform.Find("PenguinCollection/").Find(i.ToString()).GetComponent<UIAtlas>();
                PenguinCollection.Add(pen);
            }
            else if (i == 2)
            {
                var pen = new Penguin_3(new AbstractPenguinData());
                pen.TakeData().AnimationAtlas = transform.Find("PenguinCollection/").Find(i.ToString()).GetComponent<UIAtlas>();
                PenguinCollection.Add(pen);
            }
            else if (i == 3)
            {
                var pen = new Penguin_4(new AbstractPenguinData());
                pen.TakeData().AnimationAtlas = transform.Find("PenguinCollection/").Find(i.ToString()).GetComponent<UIAtlas>();
                PenguinCollection.Add(pen);
            }
            else if (i == 4)
            {
                var pen = new Penguin_5(new AbstractPenguinData());
                pen.TakeData().AnimationAtlas = transform.Find("PenguinCollection/").Find(i.ToString()).GetComponent<UIAtlas>();
                PenguinCollection.Add(pen);
            }
            else if (i == 5)
            {
                var pen = new Penguin_6(new AbstractPenguinData());
                pen.TakeData().AnimationAtlas = transform.Find("PenguinCollection/").Find(i.ToString()).GetComponent<UIAtlas>();
                PenguinCollection.Add(pen);
            }
            else
            {
                var pen = new Penguin_1(new AbstractPenguinData());
                pen.TakeData().AnimationAtlas = transform.Find("PenguinCollection/").Find(i.ToString()).GetComponent<UIAtlas>();
                PenguinCollection.Add(pen);
            }
        }


        Application.targetFrameRate = 60;

        LoadTableFromResources();

        InitShopItemData();

        // The save must be loaded before the name check, and before EnterLobby reads its language.
        LoadData();
        if (string.IsNullOrEmpty(saveData.PlayerName))
        {
            // A save with no player name gets guest defaults, which reach disk only through a
            // later Save.
            GuestLogin();
        }

        LoadItem();
        //Gpgs連線
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.DebugLogEnabled = false;
        ConnectToPlayServices();


        // Runs last, so the language it applies comes from the loaded save.
        EnterLobby();
    }

    private void Start()
    {
        SoundManager.Inst.PlayBGM("Sound/BGM/BGM");
    }
    /// <summary>
    /// 初始化，進入大廳(登出回到這)
    /// </summary>
    public void EnterLobby()
    {
        GameState = EnumState.enumGameState.Init;

        GameSetting.SetLanguageSetting(saveData.Language);


        // The UI is built in a coroutine, so EnterLobby returns before the panels exist.
        StartCoroutine(LoadMainSceneUI());
    }

    /// <summary>
    /// 載入戰鬥場景UI
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadMainSceneUI()
    {
        //主要戰鬥UI
        yield return _UIMain_Battle = NGUITools.AddChild(_UIRoot, Resources.Load("Prefab/BattleMain") as GameObject);
        // Each yield above a panel's setup hands back the new GameObject, which Unity treats as a
        // one-frame wait, so the panels are created on successive frames.
        _UIMain_Battle.name = "BattleMain";
        NGUITools.SetLayer(_UIMain_Battle, CommonConst.CAMERA_LAYER_UI2);
        // BattleMain is created inactive, and ShowUI does not change it.
        _UIMain_Battle.SetActive(false);
       
        //載入通用UI
        yield return _UI000_Common = NGUITools.AddChild(_UIRoot, Resources.Load("UI/UI000_Common") as GameObject);
        _UI000_Common.name = "UI000_Common";
        //登入UI
        yield return _UI001_Login = NGUITools.AddChild(_UIRoot, Resources.Load("UI/UI001_Login") as GameObject);
        _UI001_Login.name = "UI001_Login";
        _UI001_Login.SetActive(false);
        NGUITools.SetLayer(_UI001_Login, CommonConst.CAMERA_LAYER_UI1);
        //戰鬥TileUI
        yield return _UI003_Battle = NGUITools.AddChild(_UIRoot, Resources.Load("UI/UI003_Battle") as GameObject);
        _UI003_Battle.name = "UI003_Battle";
        _UI003_Battle.SetActive(false);
        _UI003_Battle.layer = CommonConst.CAMERA_LAYER_UI1;
        //戰鬥背景UI
        yield return _UI004_BattleBg = NGUITools.AddChild(_UIRoot, Resources.Load("UI/UI004_BattleBg") as GameObject);
        _UI004_BattleBg.name = "UI004_BattleBg";
        _UI004_BattleBg.SetActive(false);
        NGUITools.SetLayer(_UI004_BattleBg, CommonConst.CAMERA_LAYER_UIBG);

        // Login is shown only after every panel exists; the state then leaves Init, so saving on
        // pause or quit applies again.
        ShowUI(EnumState.UIMember.UI001_Login);
        GameState = EnumState.enumGameState.Login;
    }

    public void ShowUI(EnumState.UIMember member)
    {
        // Each of the three panels is active only when it is the requested one, so UI002_Main or
        // None turns all three off; only login gets an Init call.
        _UI001_Login.SetActive(member == EnumState.UIMember.UI001_Login);
        _UI003_Battle.SetActive(member == EnumState.UIMember.UI003_Battle);
        _UI004_BattleBg.SetActive(member == EnumState.UIMember.UI004_BattleBg);

        switch (member)
        {
            case EnumState.UIMember.UI001_Login:
                UI001_Login.Inst.Init();
                break;
            case EnumState.UIMember.UI002_Main:
                break;
            default:
                break;
        }
        //清掉沒用到的資源
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
	/// 載入玩家道具資料與類別生成
	/// </summary>
	public void LoadItem()
    {
    }

    /// <summary>
    /// 遊客登入
    /// </summary>
    public void GuestLogin()
    {
        saveData.PlayerName = "Ralrono";
        saveData.Account = "000000000";
        saveData.Password = "PASSWORD_PLACEHOLDER";
        // Guest defaults: six penguin slots with only the first unlocked, full energy, zeroed
        // energy timers and empty achievement lists.
        saveData.PenguinOpenList = new List<bool>();
        saveData.PenguinOpenList.Add(true);
        saveData.PenguinOpenList.Add(false);
        saveData.PenguinOpenList.Add(false);
        saveData.PenguinOpenList.Add(false);
        saveData.PenguinOpenList.Add(false);
        saveData.PenguinOpenList.Add(false);
        saveData.Energy = CommonConst.ENERGY_LIMIT;
        saveData.EnergyLessPointTime = 0;
        saveData.EnergyRecoverFullTime = 0;
        saveData.EnergyOffLineTime = 0;
        saveData.AchievementCompleteList = new List<ushort>();
        saveData.AchievementRewardState = new List<bool>();
    }

    /// <summary>
    /// 成就流程處理
    /// </summary>
    /// <param name="achieveFlag">成就種類</param>
    /// <param name="value"></param>
    public void AchievementProcess(EnumState.enumAchievementFlag achieveFlag, uint value)
    {
        int achievementAmount = DataTableManager.GetAchievementAmount();
        switch (achieveFlag)
        {
            case EnumState.enumAchievementFlag.HighScore:
                {
                    // High score and high level change and report only when the new value is
                    // larger; for example, 900 against a stored 1200 does nothing.
                    if (value > saveData.HighScore)
                    {
                        saveData.HighScore = value;
                        ulong score = saveData.HighScore;
                        string cmdCode = "LEADERBOARD_ID_HIGH_SCORE";
                        Social.ReportScore((long)score, cmdCode, (bool success) =>
                        {
                        });
                    }
                }
                break;
            case EnumState.enumAchievementFlag.HighLevel:
                {
                    if (value > saveData.HighLevel)
                    {
                        saveData.HighLevel = value;
                        ulong score = saveData.HighLevel;
                        string cmdCode = "LEADERBOARD_ID_HIGH_LEVEL";
                        Social.ReportScore((long)score, cmdCode, (bool success) =>
                        {
                        });
                    }
                }
                break;
            case EnumState.enumAchievementFlag.ClearGarbage:
                {
                    // These three counters add value to a saved total and report the running
                    // total; for example, 10 cleared plus 5 reports 15. The ulong is cast to long
                    // for ReportScore, and the report result is ignored.
                    saveData.ClearGarbageAmount += value;
                    ulong score = saveData.ClearGarbageAmount;
                    string cmdCode = "LEADERBOARD_ID_CLEAR_GARBAGE";
                    Social.ReportScore((long)score, cmdCode, (bool success) =>
                    {
                    });
                }
                break;
            case EnumState.enumAchievementFlag.PenguinEatAmount:
                {
                    saveData.PenguinEatAmount += value;
                    ulong score = saveData.PenguinEatAmount;
                    string cmdCode = "LEADERBOARD_ID_PENGUIN_EAT";
                    Social.ReportScore((long)score, cmdCode, (bool success) =>
                    {
                    });
                }
                break;
            case EnumState.enumAchievementFlag.GamePlaytAmount:
                {
                    saveData.GamePlaytAmount += value;
                    ulong score = saveData.GamePlaytAmount;
                    string cmdCode = "LEADERBOARD_ID_GAME_PLAY";
                    Social.ReportScore((long)score, cmdCode, (bool success) =>
                    {
                    });
                }
                break;
            case EnumState.enumAchievementFlag.ItemUseAmount:
                {
                    // Item uses and ad views are only counted in the save, and PenguinGetAmount
                    // changes nothing.
                    saveData.ItemUseAmount += value;
                }
                break;
            case EnumState.enumAchievementFlag.ADViewAmount:
                {
                    saveData.ADViewAmount += value;
                }
                break;
            case EnumState.enumAchievementFlag.PenguinGetAmount:
                {

                }
                break;
        }
        // Saves after every call, including calls that changed nothing.
        GameMain.Inst.Save();
    }

    public BattleData TakeBattleData(int PenguinIndex)
    {
        int clamp = 0;
        BattleData dat = new BattleData();
        // PenguinIndex must be a valid index into PenguinCollection.
        dat.Penguin = GameMain.Inst.PenguinCollection[PenguinIndex];
        dat.TakeItem = new List<AbstractItem>();
        // Items go in as DoubleFish, Broom, Whistle, matching enumItemFlag's Fish=0, Broom=1,
        // Whistle=2. Each count is clamped to 0..10, so 14 saved brooms give 10 and -2 gives 0.
        // The save itself is left unchanged.
        clamp = Mathf.Clamp(GameMain.saveData.DoubleFish, 0, 10);
        dat.TakeItem.Add(new DoubleFish(clamp));
        clamp = Mathf.Clamp(GameMain.saveData.Broom, 0, 10);
        dat.TakeItem.Add(new Broom(clamp));
        clamp = Mathf.Clamp(GameMain.saveData.Whistle, 0, 10);
        dat.TakeItem.Add(new Whistle(clamp));
        return dat;
    }

    /// <summary>
    /// 加體力
    /// </summary>
    /// <param name="recoverEnergy">0為補滿體力</param>
    public void EnergyAdd(int recoverEnergy = 0)
    {
        // Zero, or any gain that reaches the limit, sets energy exactly to the limit and resets
        // the timers: the recovery clock is cleared and the full and offline times are set to now.
        // For example, one below the limit plus 3 ends at the limit. Nothing is saved here.
        if (recoverEnergy == 0 || saveData.Energy + recoverEnergy >= CommonConst.ENERGY_LIMIT)
        {
            saveData.Energy = CommonConst.ENERGY_LIMIT;
            long ticksNow = System.DateTime.Now.Ticks;
            saveData.EnergyLessPointTime = 0;
            saveData.EnergyRecoverFullTime = ticksNow;
            saveData.EnergyOffLineTime = ticksNow;
            EnergyRecoverTimeSpan = TimeSpan.Zero;
        }
        else
            saveData.Energy += recoverEnergy;
    }
    /// <summary>
    /// 再玩一次需扣體力
    /// </summary>
    public void EnergyMinus(int value)
    {
        // Spending from full starts the recovery clock at now, and LateUpdate counts from that
        // clock.
        if (saveData.Energy == CommonConst.ENERGY_LIMIT)
        {
            saveData.EnergyLessPointTime = System.DateTime.Now.Ticks;
        }
        // The full-recovery time moves back one recovery period per point spent. It counts from
        // now if the old target has passed, otherwise from that target, so spending 2 adds two
        // periods. The pause notification uses this time.
        if (saveData.EnergyRecoverFullTime <= System.DateTime.Now.Ticks)
            saveData.EnergyRecoverFullTime = System.DateTime.Now.Ticks + CommonConst.RECOVER_ENERGY_TIME * value;
        else saveData.EnergyRecoverFullTime += CommonConst.RECOVER_ENERGY_TIME * value;
        saveData.Energy -= value;
        GameMain.Inst.Save();
    }

    public string GetRecoverEnergyTimerString()
    {
        // Zero means there is nothing to show; otherwise only the Minutes and Seconds parts are
        // formatted, so 4 min 7 s gives "04 : 07".
        if (EnergyRecoverTimeSpan.Ticks == 0)
        {
            return string.Empty;
        }
        return EnergyRecoverTimeSpan.Minutes.ToString("00") + " : " + EnergyRecoverTimeSpan.Seconds.ToString("00");
    }

    private void LateUpdate()
    {
        // While energy is below the limit, the next point is due one recovery period after
        // EnergyLessPointTime, and the remaining ticks drive the on-screen timer.
        if (saveData.Energy < CommonConst.ENERGY_LIMIT)
        {
            long recoverTargetTime = saveData.EnergyLessPointTime + CommonConst.RECOVER_ENERGY_TIME;
            long remainingTicks = recoverTargetTime - System.DateTime.Now.Ticks;
            EnergyRecoverTimeSpan = new TimeSpan(remainingTicks);
            if (remainingTicks < 0)
            {
                // The clock advances by one period rather than jumping to now, so extra elapsed
                // time carries into the next point. After a long absence, one point is added per
                // frame until the time is caught up or energy is full.
                saveData.EnergyLessPointTime = saveData.EnergyLessPointTime + CommonConst.RECOVER_ENERGY_TIME;
                EnergyAdd(1);
                if (saveData.Energy >= CommonConst.ENERGY_LIMIT)
                {
                    EnergyRecoverTimeSpan = TimeSpan.Zero;
                }
            }
        }
    }

    /// <summary>
    /// 讀取存檔
    /// </summary>
    public void LoadData()
    {
        saveData = SaveLoadData.LoadData();
    }
    /// <summary>
    /// 存檔
    /// </summary>
    public void Save()
    {
        // Save does nothing until LoadData has set saveData.
        if (saveData != null)
            SaveLoadData.SaveData(saveData);
    }

    /// <summary>
    /// 載入JsonClass，與數據表綁定
    /// </summary>
    void LoadTableFromResources()
    {
        EnumClassValue enumClassValue;
        TextAsset textAsset;
        foreach (EnumDataTables item in Enum.GetValues(typeof(EnumDataTables)))
        {
            // Each EnumDataTables value carries a file name that is looked up under
            // Resources/json; a missing file is skipped without error and that table stays
            // unloaded.
            enumClassValue = CommonFunction.RetrieveEnum<EnumClassValue>(item);
            textAsset = Resources.Load("json/" + enumClassValue.FileName, typeof(TextAsset)) as TextAsset;
            if (textAsset != null)
            {
                //寫入Table
                DataTableManager.Instance.LoadIntoTable(item, textAsset.text);
            }
        }
    }

    /// <summary>
    /// 初始化商店道具
    /// </summary>
    void InitShopItemData()
    {
        // Adds seven slots in list order: the _6 products for broom, whistle and double fish,
        // PRODUCT_HEART_5, then the _15 products of the first three, which reuse the same name and
        // description ids. It goes through GameMain.Inst, so Inst must already be set.
        ShopSlotData BroomData = new ShopSlotData();
        BroomData.ProductID = IAPManager.PRODUCT_BROOM_6;
        BroomData.Description = 3001;
        BroomData.NameID = 2001;

        ShopSlotData WhistleData = new ShopSlotData();
        WhistleData.ProductID = IAPManager.PRODUCT_WHISTLE_6;
        WhistleData.Description = 3002;
        WhistleData.NameID = 2002;

        ShopSlotData DoubleFishData = new ShopSlotData();
        DoubleFishData.ProductID = IAPManager.PRODUCT_DOUBLEFISH_6;
        DoubleFishData.Description = 3003;
        DoubleFishData.NameID = 2003;

        ShopSlotData HeartData = new ShopSlotData();
        HeartData.ProductID = IAPManager.PRODUCT_HEART_5;
        HeartData.Description = 3004;
        HeartData.NameID = 2004;

        ShopSlotData BroomData2 = new ShopSlotData();
        BroomData2.ProductID = IAPManager.PRODUCT_BROOM_15;
        BroomData2.Description = 3001;
        BroomData2.NameID = 2001;

        ShopSlotData WhistleData2 = new ShopSlotData();
        WhistleData2.ProductID = IAPManager.PRODUCT_WHISTLE_15;
        WhistleData2.Description = 3002;
        WhistleData2.NameID = 2002;

        ShopSlotData DoubleFishData2 = new ShopSlotData();
        DoubleFishData2.ProductID = IAPManager.PRODUCT_DOUBLEFISH_15;
        DoubleFishData2.Description = 3003;
        DoubleFishData2.NameID = 2003;

        GameMain.Inst.ShopData.Add(BroomData);
        GameMain.Inst.ShopData.Add(WhistleData);
        GameMain.Inst.ShopData.Add(DoubleFishData);
        GameMain.Inst.ShopData.Add(HeartData);

        GameMain.Inst.ShopData.Add(BroomData2);
        GameMain.Inst.ShopData.Add(WhistleData2);
        GameMain.Inst.ShopData.Add(DoubleFishData2);
    }

    /// <summary>
    /// 連線到gpgs
    /// </summary>
    /// <returns></returns>
    public bool ConnectToPlayServices()
    {
        // Skips sign-in when already connected. The flag is read when the method returns; the
        // callback sets it only on success, which may come after this returns.
        if (!IsPlayServicesSuccess)
            Social.localUser.Authenticate(delegate (bool success)
            {
                if (success)
                {
                    IsPlayServicesSuccess = success;
                    Debug.Log("Authenticationessful");
                    string authInfo = "Username: " + Social.localUser.userName +
                    " User ID: " + Social.localUser.id;
                    Debug.Log(authInfo);
                }
                else
                    Debug.Log("Authenticationed");
            });
        return IsPlayServicesSuccess;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // On pause, two local notifications are queued: one at the stored full-energy time and
            // one at 20:00 today. Resuming reconnects to Play services and clears them.
            CorutineInstance.NotificationMessage(" ", DataTableManager.GetTableString(4021), new DateTime(saveData.EnergyRecoverFullTime));
            CorutineInstance.NotificationMessage(" ", DataTableManager.GetTableString(4022), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 20, 0, 0));
        }
        else
        {
            ConnectToPlayServices();
            CorutineInstance.CleanAllNotification();
        }
        // Both pausing and resuming save, except while the state is Init.
        if (GameMain.Inst.GameState != EnumState.enumGameState.Init)
        {
            GameMain.Inst.Save();
        }
    }

    void OnApplicationQuit()
    {
        if (GameMain.Inst.GameState != EnumState.enumGameState.Init)
        {
            GameMain.Inst.Save();
        }
    }
}
