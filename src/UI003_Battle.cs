/*
 * Drives the battle screen's NGUI widgets from state held by BattleMain.Inst and GameMain. Awake
 * caches labels, sprites, tweens and enemy slots by hierarchy path, and later calls write scores,
 * levels, countdowns, item amounts and sound toggles into them. The item flow moves
 * BattleMain.Inst.ItemUseState between None and Select, highlights targets and hands enemy taps to
 * the current item. Pooled effects (PlankFx, LastRowHintFx, ItemUseHintFx) are loaded lazily and
 * hidden together by CloseAllBattlePartical before leaving the battle. The menu and game-over
 * panels close through their tweens followed by a reset method, and exits to the login UI run
 * after a 2-second delay behind the transfer plank.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class UI003_Battle : AbstractUI
{

    /// <summary>
    /// Assigned in Awake, so other scripts can reach this screen through it only after this
    /// component has woken.
    /// </summary>
    public static UI003_Battle Inst;
    /// <summary>
    /// Picked in RewardLoadComplete and read in AdRewardPlayEnd, so a reward video must be reported
    /// ready before its reward is paid; it keeps its last value between games.
    /// </summary>
    EnumState.enumADRewardType ADReward;
    /// <summary>
    /// One label per child of ResetTweens/Collect, in child-name order; ReviewUI reads
    /// BattleMain.Inst.ColumnScore at the same index, so that array needs at least this many
    /// entries.
    /// </summary>
    List<UILabel> ColumnScoreLabel = new List<UILabel>();
    UILabel StageColumnDemandScoreLabel, StageLevelLabel, GameScoreLabel;
    UISprite GameTimeLineSprite;

    /// <summary>
    /// Pooled effects stay null until first loaded, which is why ItemClose and
    /// CloseAllBattlePartical test them for null before hiding them.
    /// </summary>
    FXMotion PlankFx, LastRowHintFx, ItemUseHintFx;
    /// <summary>
    /// Built from the same children as PlankSprites, so index i refers to the same plank object in
    /// both lists.
    /// </summary>
    List<UITweener> ThreePlankTween;
    /// <summary>
    /// Index into the list given to ScoreSplish; each call consumes one entry and increments it,
    /// and nothing in this class sets it back to zero.
    /// </summary>
    [HideInInspector]
    public int ScoreInterruptCountAmount = 0;
    readonly List<UILabel> ItemAmountLabel = new List<UILabel>();
    /// <summary>
    /// World position shared by the plank burst in PlankTweenStartEnd and the effect in
    /// PlankRemoveParticalPlay.
    /// </summary>
    Vector3 PlankParticalPos = new Vector3(-0.1502f, -0.7765f, 0f); // 魔力融合的消除火花位置
    /// <summary>
    /// Number of steps in the ScoreSplish count-up; the loop shows ScoreJumpGap - 1 intermediate
    /// values and then the exact end value.
    /// </summary>
    [HideInInspector]
    public int ScoreJumpGap = 20;

    /// <summary>
    /// Slot i mirrors BattleMain.Inst.EnemyCollection[i]; ReviewUI and the enemy methods index both
    /// lists with the same number, so this list must be at least as long.
    /// </summary>
    [HideInInspector]
    public List<GameObject> TotalEnemyCollection = new List<GameObject>();              // 同時出現敵人最多數量
    List<UISprite> PlankSprites = new List<UISprite>();                       // 目前的魔力融合 Bar 顯示 3 個

    /// <summary>
    /// Lives under ResetAndDisableTweens, so ResetUI003 hides it and LevelUpPlay shows it again.
    /// </summary>
    [HideInInspector]
    public GameObject LevelObj;
    Transform MenuObj;                                  // 選單物件
    /// <summary>
    /// Only these two tweens are played by CloseMenu; CloseMuseEnd later rewinds and disables them.
    /// </summary>
    UITweener MenuTop, MenuBot;                           // 選單 上下
    Transform GameOverObj;                              // 遊戲結束物件
    UITweener GameOverTop, GameOverBot;
    UILabel GameOverScoreLabel, GameOverLevelLabel, GameOverFishLabel, GameOverCleanLabel, GameVideoLabel; // 遊戲結束的 最終分數
    UISprite GameOverPenguinSprite;
    /// <summary>
    /// Tweens under this node are replayed on every reset, while the direct children of
    /// ResetAndDisableTweensObj are also hidden.
    /// </summary>
    Transform ResetTweensObj;
    Transform ResetAndDisableTweensObj;

    Transform Combo_Label_Text;
    Transform Combo_Label_Score;

    /// <summary>
    /// Every lookup uses a fixed path under this transform, so renaming or moving a child in the
    /// prefab makes the matching Find return null and the following GetComponent throw.
    /// </summary>
    void Awake()
    {
        Inst = this;
        ResetTweensObj = transform.Find("ResetTweens");
        ResetAndDisableTweensObj = transform.Find("ResetAndDisableTweens");

        Combo_Label_Text = transform.Find("ResetAndDisableTweens/ComboEffects/Label_Text");
        Combo_Label_Score = transform.Find("ResetAndDisableTweens/ComboEffects/Label_Score");

        GameScoreLabel = transform.Find("ResetTweens/ScoreContect/Label").GetComponent<UILabel>();
        StageColumnDemandScoreLabel = transform.Find("ResetTweens/TargetContect/Label").GetComponent<UILabel>();
        StageLevelLabel = transform.Find("ResetTweens/LevelContect/Label").GetComponent<UILabel>();
        GameTimeLineSprite = transform.Find("ResetTweens/TimeBar/Bg_Mid").GetComponent<UISprite>();
        LevelObj = transform.Find("ResetAndDisableTweens/LevelUp").gameObject;
        MenuObj = transform.Find("MenuContent");
        MenuTop = transform.Find("MenuContent/Top").GetComponent<TweenPosition>();
        MenuBot = transform.Find("MenuContent/Bot").GetComponent<TweenPosition>();
        GameOverObj = transform.Find("GameOver");
        GameOverTop = transform.Find("GameOver/Top").GetComponent<UITweener>();
        GameOverBot = transform.Find("GameOver/Bot").GetComponent<UITweener>();
        // The loop counts children but looks each one up by the name i + "/Label", so the children
        // must be named "0", "1", ... with no gaps.
        for (int i = 0; i < transform.Find("ResetTweens/Collect").childCount; i++)
        {
            ColumnScoreLabel.Add(transform.Find("ResetTweens/Collect").Find(i + "/Label").GetComponent<UILabel>());
        }
        ThreePlankTween = new List<UITweener>();
        for (int i = 0; i < transform.Find("ResetTweens/PlankBar/Planks").childCount; i++)
        {
            PlankSprites.Add(transform.Find("ResetTweens/PlankBar/Planks").Find(i.ToString()).GetComponent<UISprite>());
            ThreePlankTween.Add(transform.Find("ResetTweens/PlankBar/Planks").Find(i.ToString()).GetComponent<UITweener>());
        }
        // Enemy slots follow the same naming rule: child count n requires children named "0" to
        // n-1.
        for (int i = 0; i < transform.Find("Monster").childCount; i++)
        {
            TotalEnemyCollection.Add(transform.Find("Monster").Find(i.ToString()).gameObject);
        }
        // Order Fish, Broom, Whistle is what ReviewUI pairs with BattleMain.Inst.ItemCollection by
        // index.
        ItemAmountLabel.Add(transform.Find("ResetTweens/Item/Fish/Label").GetComponent<UILabel>());
        ItemAmountLabel.Add(transform.Find("ResetTweens/Item/Broom/Label").GetComponent<UILabel>());
        ItemAmountLabel.Add(transform.Find("ResetTweens/Item/Whistle/Label").GetComponent<UILabel>());

        GameOverScoreLabel = transform.Find("GameOver/Bot/Objects/Score/Label").GetComponent<UILabel>();
        GameOverLevelLabel = transform.Find("GameOver/Bot/Objects/Level/Label").GetComponent<UILabel>();
        GameOverFishLabel = transform.Find("GameOver/Bot/Objects/FishCatch/Label").GetComponent<UILabel>();
        GameOverCleanLabel = transform.Find("GameOver/Bot/Objects/CleanUp/Label").GetComponent<UILabel>();
        GameVideoLabel = transform.Find("GameOver/Bot/Objects/Video/Label").GetComponent<UILabel>();
        GameOverPenguinSprite = transform.Find("GameOver/Bot/Objects/Penguin").GetComponent<UISprite>();
    }

    // ******************************** 更新 ***********************************************
    // 這邊都是一些畫面的更新
    public void ReviewUI()
    {
        // Refreshes every HUD number from BattleMain.Inst and the save data; it only rewrites text
        // and colours and starts no animation.
        for (int i = 0; i < ColumnScoreLabel.Count; i++)
        {
            ColumnScoreLabel[i].text = BattleMain.Inst.ColumnScore[i].ToString();
        }
        StageColumnDemandScoreLabel.text = BattleMain.Inst.Stage.TakeDeleteRowDemand().ToString();
        StageLevelLabel.text = BattleMain.Inst.Stage.TakeLevel().ToString();

        GameScoreLabel.text = BattleMain.Inst.Stage.TakeScore().ToString();
        // Bounded by BattleMain's enemy count rather than the slot count, so slots past that count
        // keep their previous countdown text.
        for (int i = 0; i < BattleMain.Inst.EnemyCollection.Count; i++)
        {
            TotalEnemyCollection[i].transform.Find("Button/Label").GetComponent<UILabel>().text = BattleMain.Inst.EnemyCollection[i].TakeCountdownRound().ToString();
        }
        for (int i = 0; i < ItemAmountLabel.Count; i++)
        {
            ItemAmountLabel[i].text = BattleMain.Inst.ItemCollection[i].TakeAmount().ToString();
        }
        // The active option is drawn dark blue and the inactive one light blue, the same scheme
        // OpenBGM, CloseBGM, OpenSound and CloseSound apply.
        if (GameMain.saveData.BGMState)
        {
            MenuObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
            MenuObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
        }
        else
        {
            MenuObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
            MenuObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
        }
        if (GameMain.saveData.SFXState)
        {
            MenuObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
            MenuObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
        }
        else
        {
            MenuObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
            MenuObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
        }
    }
    // 重置遊戲畫面
    public void ResetUI003()
    {
        // Returns the HUD to its opening look: enemy slot tweens are rewound without playing, HUD
        // tweens replay from the start, pop-up children are hidden and plank icons are reloaded
        // from BattleMain.Inst.PlankCollection, which needs at least PlankSprites.Count entries.
        UITweener[] TweenCollection;
        // 重置 怪物
        for (int i = 0; i < TotalEnemyCollection.Count; i++)
        {
            // Slots are only rewound, not played, so they rest at their first frame until
            // EnemyStartAppearTween plays them forward.
            foreach (UITweener Tweens in TotalEnemyCollection[i].GetComponentsInChildren<UITweener>())
            {
                Tweens.ResetToBeginning();
            }
        }
        // 重置需要的動畫
        TweenCollection = ResetTweensObj.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < TweenCollection.Length; i++)
        {
            // Plank tweens are left out because PlankTweenStartEnd and PlankRemoveParticalPlay
            // decide when they are enabled; replaying them here would start the animation
            // PlankRemoveParticalPlay plays.
            if (TweenCollection[i].transform.parent.name == "Planks")
            {
                continue;
            }

            TweenCollection[i].ResetToBeginning();
            TweenCollection[i].PlayForward();
        }
        // 重置需要的動畫且關閉
        TweenCollection = ResetAndDisableTweensObj.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < TweenCollection.Length; i++)
        {
            // Tweens are rewound and started before their objects are deactivated below, so each
            // one is back at its start values when that child is next activated.
            TweenCollection[i].ResetToBeginning();
            TweenCollection[i].PlayForward();
        }
        // Only direct children are hidden; ResetAndDisableTweensObj itself stays active, so its
        // children can be shown one at a time later.
        for (int i = 0; i < ResetAndDisableTweensObj.childCount; i++)
        {
            ResetAndDisableTweensObj.GetChild(i).gameObject.SetActive(false);
        }

        // 重置魔力融合魚
        for (int i = 0; i < PlankSprites.Count; i++)
        {
            PlankSprites[i].spriteName = BattleMain.Inst.PlankCollection[i].TakePlankIconString();
        }
    }
    // 改變時間條的顯示寬度
    public void SetTimeLine(float value)
    {
        // value scales the bar: 1 gives full width and white, 0 gives zero width and pure red.
        // Example: 0.5 gives half of GAME_STAGE_UI_TIMELINE_WIDTH and colour (255, 127, 127),
        // since 127.5 is truncated by the byte cast.
        GameTimeLineSprite.width = (int)(CommonConst.GAME_STAGE_UI_TIMELINE_WIDTH * value);
        GameTimeLineSprite.color = new Color32(255, (byte)(255f * value), (byte)(255f * value), 255);
    }
    // 顯示一個敵人於戰場上
    public void EnemyStartAppearTween(int index)
    {
        // The icon is read from BattleMain.Inst.EnemyCollection[index], so the enemy data must be
        // stored at that index before this is called; the Aim collider re-enabled here is the one
        // ItemUseAimEnemySelect turns off.
        TotalEnemyCollection[index].gameObject.SetActive(true);
        TotalEnemyCollection[index].transform.Find("Button/Aim").GetComponent<BoxCollider>().enabled = true;
        TotalEnemyCollection[index].GetComponent<UITweener>().PlayForward();
        TotalEnemyCollection[index].transform.Find("Button/Bg").GetComponent<UISprite>().spriteName = BattleMain.Inst.EnemyCollection[index].TakeIconString();
    }
    // 敵人離開戰場
    public void EnemyStartDisappearTween(int index)
    {
        // Does the work of EnemyDisappearTween and EnemyDisappearData in one call: rewinds the
        // slot, hides it and puts a fresh AbstractEnemy into the data slot.
        foreach (UITweener Tweens in TotalEnemyCollection[index].GetComponentsInChildren<UITweener>())
        {
            Tweens.ResetToBeginning();
        }
        TotalEnemyCollection[index].gameObject.SetActive(false);
        BattleMain.Inst.EnemyCollection[index] = new AbstractEnemy();
    }
    // 敵人離開戰場
    public void EnemyDisappearTween(int index)
    {
        foreach (UITweener Tweens in TotalEnemyCollection[index].GetComponentsInChildren<UITweener>())
        {
            Tweens.ResetToBeginning();
        }
        TotalEnemyCollection[index].gameObject.SetActive(false);
    }

    #region 道具使用
    /// <summary>
    /// Data-only half of enemy removal; the slot's GameObject and tweens are left untouched.
    /// </summary>
    public void EnemyDisappearData(int index)
    {
        BattleMain.Inst.EnemyCollection[index] = new AbstractEnemy();
    }
    // 物件 按下使用對象 , 或取消
    public void ItemUse(Transform ItemTrans)
    {
        // Tap handler for the item buttons, where the button's GameObject name ("Fish", "Broom",
        // "Whistle") chooses the item; taps are ignored while IsGameTimeContinue is false. In
        // Select state the current item's highlights are ended first, then tapping the item
        // already in use closes item mode and tapping another switches to it.
        if (BattleMain.Inst.IsGameTimeContinue)
        {
            if (BattleMain.Inst.ItemUseState == EnumState.enumItemUseState.Select)
            {
                string ItemString = ItemTrans.name;
                BattleMain.Inst.ItemCurrentUse.EndExcuteItem(BattleMain.Inst.Tiles);
                BattleMain.Inst.ItemCurrentUse.EndExcuteItem(TotalEnemyCollection);

                // Matches only when the button name equals a enumItemFlag name and that flag's
                // value equals the current item's position in ItemCollection. Example: with Broom
                // current, tapping "Broom" closes item mode, while tapping "Fish" falls through
                // and selects Fish.
                foreach (object ItemIndex in Enum.GetValues(typeof(EnumState.enumItemFlag)))
                {
                    if (ItemIndex.ToString() == ItemTrans.name && BattleMain.Inst.ItemCollection.IndexOf(BattleMain.Inst.ItemCurrentUse) == (int)ItemIndex)
                    {
                        ItemClose();
                        return;
                    }
                }

                AbstractItem Item = null;
                if (ItemString == "Fish")
                {
                    Item = BattleMain.Inst.ItemCollection[(int)EnumState.enumItemFlag.Fish];
                }
                else if (ItemString == "Broom")
                {
                    Item = BattleMain.Inst.ItemCollection[(int)EnumState.enumItemFlag.Broom];
                }
                else if (ItemString == "Whistle")
                {
                    Item = BattleMain.Inst.ItemCollection[(int)EnumState.enumItemFlag.Whistle];
                }
                // Unknown button names leave Item null, so nothing below runs; an empty item
                // returns and leaves ItemUseState and ItemCurrentUse as they were.
                if (Item != null)
                {
                    if (Item.TakeAmount() <= 0)
                    {
                        return;
                    }
                    else
                    {
                        SoundManager.Inst.PlaySFX("Sound/SFX/btn_item_press");
                        BattleMain.Inst.ItemUseState = EnumState.enumItemUseState.Select;
                        BattleMain.Inst.ItemCurrentUse = Item;
                        // ItemUseHintFx is created in GameStartTweenEnd, so that must have run
                        // before any tap reaches this line.
                        ItemUseHintFx.PlayNormal(ItemTrans.position);
                        // Fish and Broom highlight board tiles, while Whistle highlights the enemy
                        // slots.
                        if (ItemString == "Fish")
                        {
                            Item.HilightItemTarget(BattleMain.Inst.Tiles);
                        }
                        else if (ItemString == "Broom")
                        {
                            Item.HilightItemTarget(BattleMain.Inst.Tiles);
                        }
                        else if (ItemString == "Whistle")
                        {
                            Item.HilightItemTarget(TotalEnemyCollection);
                        }
                    }
                }

            }
            else if (BattleMain.Inst.ItemUseState == EnumState.enumItemUseState.None)
            {
                // Entry into item mode from None; the selection logic matches the Select branch,
                // without ending a previous item first.
                string ItemString = ItemTrans.name;
                AbstractItem Item = null;
                if (ItemString == "Fish")
                {
                    Item = BattleMain.Inst.ItemCollection[(int)EnumState.enumItemFlag.Fish];
                }
                else if (ItemString == "Broom")
                {
                    Item = BattleMain.Inst.ItemCollection[(int)EnumState.enumItemFlag.Broom];
                }
                else if (ItemString == "Whistle")
                {
                    Item = BattleMain.Inst.ItemCollection[(int)EnumState.enumItemFlag.Whistle];
                }
                if (Item != null)
                {
                    if (Item.TakeAmount() <= 0)
                    {
                        return;
                    }
                    else
                    {
                        SoundManager.Inst.PlaySFX("Sound/SFX/btn_item_press");
                        BattleMain.Inst.ItemUseState = EnumState.enumItemUseState.Select;
                        BattleMain.Inst.ItemCurrentUse = Item;
                        ItemUseHintFx.PlayNormal(ItemTrans.position);
                        if (ItemString == "Fish")
                        {
                            Item.HilightItemTarget(BattleMain.Inst.Tiles);
                        }
                        else if (ItemString == "Broom")
                        {
                            Item.HilightItemTarget(BattleMain.Inst.Tiles);
                        }
                        else if (ItemString == "Whistle")
                        {
                            Item.HilightItemTarget(TotalEnemyCollection);
                        }
                    }
                }

            }
            else
            {
                // Any other ItemUseState is logged and the tap ignored.
                print("其他的 enumItemUseState : " + BattleMain.Inst.ItemUseState);
            }
        }
    }
    // 關閉道具使用狀態
    public void ItemClose()
    {
        // Does not call EndExcuteItem itself; the ItemUse path that reaches it has already ended
        // the current item's highlights on tiles and enemies.
        SoundManager.Inst.PlaySFX("Sound/SFX/btn_item_release");
        BattleMain.Inst.ItemUseState = EnumState.enumItemUseState.None;
        if (ItemUseHintFx != null)     // 關閉使用 道具使用提示
        {
            ItemUseHintFx.gameObject.SetActive(false);
        }
    }
    #endregion


    #region 魔力融合
    // 將魔力融合的開始與結束
    public void PlankTweenStartEnd()
    {
        // Also registered as the end callback of the effect in PlankRemoveParticalPlay. In
        // GameOver state it only stops and rewinds plank tweens and reloads icons; in any other
        // state it first plays the burst at PlankParticalPos. PlankFx is loaded from the pool once
        // and reused afterwards.
        if (GameMain.Inst.GameState == EnumState.enumGameState.GameOver)
        {
            if (PlankFx == null)
            {
                PlankFx = ParticlePool.Inst.LoadParticle(10);
            }

            // 在 GameOver 狀態下 不再需要魔力融合
            for (int i = 0; i < ThreePlankTween.Count; i++)
            {
                ThreePlankTween[i].enabled = false;
                ThreePlankTween[i].ResetToBeginning();
            }
            for (int i = 0; i < PlankSprites.Count; i++)
            {
                PlankSprites[i].spriteName = BattleMain.Inst.PlankCollection[i].TakePlankIconString();
            }
        }
        else
        {
            if (PlankFx == null)
            {
                PlankFx = ParticlePool.Inst.LoadParticle(10);
            }
            PlankFx.PlayNormal(PlankParticalPos);
            // 讓魔力融合魚消失
            for (int i = 0; i < ThreePlankTween.Count; i++)
            {
                ThreePlankTween[i].enabled = false;
                ThreePlankTween[i].ResetToBeginning();
            }
            // Icons are refreshed only when PlankCollection has entries, and then it must hold at
            // least PlankSprites.Count of them.
            if (BattleMain.Inst.PlankCollection.Count != 0)
            {
                for (int i = 0; i < PlankSprites.Count; i++)
                {
                    PlankSprites[i].spriteName = BattleMain.Inst.PlankCollection[i].TakePlankIconString();
                }
            }
        }
    }
    public void PlankRemoveParticalPlay()
    {
        // PlankFx is used without a null check, so PlankTweenStartEnd must have loaded it before
        // this runs.
        PlankFx.gameObject.SetActive(false);

        // Tweens are enabled and replayed here and disabled and rewound again in
        // PlankTweenStartEnd, which the effect below calls when it ends.
        for (int i = 0; i < ThreePlankTween.Count; i++)
        {
            ThreePlankTween[i].enabled = true;
            ThreePlankTween[i].ResetToBeginning();
            ThreePlankTween[i].PlayForward();
        }
        FXMotion Fx = ParticlePool.Inst.LoadParticle(11);
        // If the pool gives back no effect, PlankTweenStartEnd is never called and the plank
        // tweens stay enabled.
        if (Fx != null)
        {
            List<DestroySelf.DelDestorySelfEvent> DelEvent = new List<DestroySelf.DelDestorySelfEvent>();
            DelEvent.Add(new DestroySelf.DelDestorySelfEvent(PlankTweenStartEnd));
            Fx.PlayNormal(PlankParticalPos, DelEvent);
        }
    }
    #endregion

    // 遊戲開始動畫結束播放
    public void GameStartTweenEnd()
    {
        // LastRowHintFx is positioned only when first created; later calls just reactivate it
        // where it already is.
        if (LastRowHintFx == null)
        {
            LastRowHintFx = ParticlePool.Inst.LoadParticle(13);
            LastRowHintFx.PlayNormal(new Vector3(0f, -0.511f, 0f));
        }
        if (ItemUseHintFx == null)
        {
            ItemUseHintFx = ParticlePool.Inst.LoadParticle(12);
        }
        LastRowHintFx.gameObject.SetActive(true);
        ItemUseHintFx.gameObject.SetActive(false);

        // Setting this flag unlocks ItemUse, OpenMenu and ItemUseAimEnemySelect, which all check
        // it.
        BattleMain.Inst.IsGameTimeContinue = true;
    }
    // 分數連續跳動
    public IEnumerator ScoreSplish(List<int> UninterruptedScores)
    {
        // Coroutine that animates one combo step: takes the entry at ScoreInterruptCountAmount,
        // counts the score label up from PreStageScore to PreStageScore plus that entry, then
        // stores the end value. If the index is past the list end it does nothing.
        if (UninterruptedScores.Count <= ScoreInterruptCountAmount)
        {
            yield break;
        }
        int Result, Start, End;
        Start = BattleMain.Inst.PreStageScore;
        End = BattleMain.Inst.PreStageScore + UninterruptedScores[ScoreInterruptCountAmount];
        ShowComboLabelScore("+" + UninterruptedScores[ScoreInterruptCountAmount]);
        // Combo text comes from table row 4011 plus the step index, so successive steps read rows
        // 4011, 4012 and so on.
        ShowComboLabelText(DataTableManager.GetTableString((uint)(4011 + ScoreInterruptCountAmount)));
        // Incremented before the first yield, so a second call started during this count-up takes
        // the next entry.
        ScoreInterruptCountAmount++;

        // Integer division drops the remainder. Example: PreStageScore 100, entry 150, gap 20:
        // Delta is 7, the loop shows 107 up to 233 over 19 steps, and the final assignment jumps
        // to 250, absorbing the remaining 17.
        int Delta = (End - Start) / ScoreJumpGap;
        Result = Start;
        for (int i = 0; i < ScoreJumpGap - 1; i++)
        {
            Result += Delta;
            GameScoreLabel.text = Result.ToString();
            yield return new WaitForSeconds(0.01f);
        }
        Result = End;
        GameScoreLabel.text = Result.ToString();
        // PreStageScore moves only after the animation, so a coroutine started mid-count begins
        // from the old base.
        BattleMain.Inst.PreStageScore = End;
    }
    #region 升級流程
    // 升級中
    public void LevelUpPlay(int Level)
    {
        // Rewinds and replays every LevelUp tween before showing the panel, so each level-up plays
        // the full animation from the start.
        UITweener[] TweenCollection = LevelObj.transform.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < TweenCollection.Length; i++)
        {
            TweenCollection[i].ResetToBeginning();
            TweenCollection[i].PlayForward();
        }

        LevelObj.gameObject.SetActive(true);
        LevelObj.transform.Find("All/Label").GetComponent<UILabel>().text = Level.ToString();
        // After 2 seconds game time resumes, whatever the flag's value was when this was called.
        CorutineInstance.Inst.TimeWaitEventStart(null, 2f, delegate
        {
            BattleMain.Inst.IsGameTimeContinue = true;
        });
    }
    #endregion


    // 取得敵人的 座標
    public Vector3 TakeMonsterPos(int MonsterIndex)
    {
        return TotalEnemyCollection[MonsterIndex].transform.position;
    }

    #region 道具使用瞄準敵人
    public void ItemUseAimEnemySelect(string EnemyIndex)
    {
        // EnemyIndex is the slot index as text, and Convert.ToInt32 throws on non-numeric input.
        // Disabling the Aim collider stops further hits on that slot until EnemyStartAppearTween
        // enables it again.
        if (BattleMain.Inst.IsGameTimeContinue)
        {
            TotalEnemyCollection[Convert.ToInt32(EnemyIndex)].transform.Find("Button/Aim").GetComponent<BoxCollider>().enabled = false;
            BattleMain.Inst.ItemCurrentUse.ExcuteItem(TotalEnemyCollection, Convert.ToInt32(EnemyIndex));
        }
    }
    #endregion
    #region 選單
    // 打開選單
    public void OpenMenu()
    {
        // Pausing is done through GameMain.Inst.GameState; IsGameTimeContinue is left as it is.
        if (BattleMain.Inst.IsGameTimeContinue)
        {
            SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
            GameMain.Inst.GameState = EnumState.enumGameState.Pause;
            MenuObj.gameObject.SetActive(true);
        }
    }
    public void CloseMenu()
    {
        // Only starts the closing tweens; hiding the panel and setting the state back to Playing
        // happen in CloseMuseEnd, which nothing in this class calls.
        SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
        MenuTop.PlayForward();
        MenuBot.PlayForward();
    }
    // 關閉選單後 回復原來狀態
    public void CloseMuseEnd()
    {
        // Tweens whose parent is MenuContent (the Top and Bot panels) are rewound and disabled so
        // they do not replay; deeper tweens are rewound and replayed so they animate again when
        // the menu next opens.
        UITweener[] TweenCollection = MenuObj.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < TweenCollection.Length; i++)
        {
            if (TweenCollection[i].transform.parent.name == "MenuContent")
            {
                TweenCollection[i].ResetToBeginning();
                TweenCollection[i].enabled = false;
            }
            else
            {
                TweenCollection[i].ResetToBeginning();
                TweenCollection[i].PlayForward();
            }
        }
        MenuObj.gameObject.SetActive(false);
        GameMain.Inst.GameState = EnumState.enumGameState.Playing;
    }


    public void OpenBGM()
    {
        // Each toggle method writes the save flag, applies it to SoundManager, recolours the two
        // labels and saves immediately.
        GameMain.saveData.BGMState = true;
        SoundManager.Inst.BGMState(GameMain.saveData.BGMState);
        MenuObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
        MenuObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
        GameMain.Inst.Save();
    }
    // 關閉背景音樂
    public void CloseBGM()
    {
        GameMain.saveData.BGMState = false;
        SoundManager.Inst.BGMState(GameMain.saveData.BGMState);
        MenuObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
        MenuObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
        GameMain.Inst.Save();
    }
    // 打開音效
    public void OpenSound()
    {
        GameMain.saveData.SFXState = true;
        SoundManager.Inst.SFXState(GameMain.saveData.SFXState);
        MenuObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
        MenuObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
        GameMain.Inst.Save();
    }
    // 關閉音效
    public void CloseSound()
    {
        GameMain.saveData.SFXState = false;
        SoundManager.Inst.SFXState(GameMain.saveData.SFXState);
        MenuObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
        MenuObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
        GameMain.Inst.Save();
    }

    public void MenuRestart()
    {
        // Costs one energy; with 0 or less it shows the message from table row 4018 and leaves the
        // menu open.
        if (GameMain.saveData.Energy <= 0)
        {
            UI000_Common.Inst.OpenBillBoard(DataTableManager.GetTableString(4018));
        }
        else
        {
            SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
            // 開始遊戲
            GameMain.Inst.EnergyMinus(1);
            // Restarts with the same penguin by passing its index in PenguinCollection to
            // TakeBattleData; the game restarts while the menu's closing tweens are still running.
            BattleMain.Inst.StartGame(GameMain.Inst.TakeBattleData(GameMain.Inst.PenguinCollection.IndexOf(BattleMain.Inst.BattleData.Penguin)));
            CloseMenu();
        }
    }
    public void MenuQuit()
    {
        // Hides battle effects, plays the transition sound and pooled effect, then after 2 seconds
        // resets menu tweens the way CloseMuseEnd does, hides the menu and BattleMain, closes the
        // transfer plank and shows the login UI.
        UI000_Common.Inst.OpenTransferPlank();
        CloseAllBattlePartical();
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_p0023");
        ParticlePool.Inst.LoadParticle(23).gameObject.SetActive(true);
        UI000_Common.Inst.OpenTransferPlank();
        CorutineInstance.Inst.TimeWaitEventStart(null, 2f, delegate
        {
            UITweener[] TweenCollection = MenuObj.GetComponentsInChildren<UITweener>();
            for (int i = 0; i < TweenCollection.Length; i++)
            {
                if (TweenCollection[i].transform.parent.name == "MenuContent")
                {
                    TweenCollection[i].ResetToBeginning();
                    TweenCollection[i].enabled = false;
                }
                else
                {
                    TweenCollection[i].ResetToBeginning();
                    TweenCollection[i].PlayForward();
                }
            }
            // 關閉 UI 並 回復遊戲原樣
            MenuObj.gameObject.SetActive(false);
            BattleMain.Inst.gameObject.SetActive(false);
            UI000_Common.Inst.CloseTransferPlank();
            GameMain.Inst.ShowUI(EnumState.UIMember.UI001_Login);
        });
    }
    #endregion
    #region 遊戲結束
    // 遊戲結束顯示
    public void GameOverShow()
    {
        // Shows final stats; the best-score badge appears only when the score is strictly above
        // the saved HighScore, so an equal score hides it.
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_gameover");
        CloseAllBattlePartical();

        GameOverScoreLabel.text = BattleMain.Inst.Stage.TakeScore().ToString();
        GameOverLevelLabel.text = BattleMain.Inst.Stage.TakeLevel().ToString();
        GameOverFishLabel.text = BattleMain.Inst.Stage.PenguinEatAmount.ToString();
        GameOverCleanLabel.text = BattleMain.Inst.Stage.ClearGarbageAmount.ToString();
        GameOverPenguinSprite.atlas = BattleMain.Inst.BattleData.Penguin.TakeData().AnimationAtlas;
        if (BattleMain.Inst.Stage.TakeScore() > GameMain.saveData.HighScore)
        {
            GameOverObj.Find("Bot/Objects/BestScore").gameObject.SetActive(true);
        }
        else
        {
            GameOverObj.Find("Bot/Objects/BestScore").gameObject.SetActive(false);
        }
        // With a status of 0 the panel opens at once with Try Again; otherwise it stays hidden
        // until ADManager calls RewardLoadComplete or RewardLoadFault.
        if (DBControlManager.ConnectionStatus() == 0)
        {
            GameOverObj.Find("Bot/Objects/TryAgain").gameObject.SetActive(true);
            GameOverObj.Find("Bot/Objects/Video").gameObject.SetActive(false);
            GameOverObj.gameObject.SetActive(true);
        }
        else
        {
            ADManager.Inst.CheckRewardIsReady(RewardLoadComplete, RewardLoadFault);
        }
    }
    // 當影片讀取完成
    private void RewardLoadComplete()
    {
        print("回傳影片下載 - 成功");

        // Range(1, 101) on ints returns 1 to 100, giving Broom 1–30 (30%), Whistle 31–50 (20%),
        // DoubleFish 51–70 (20%) and Heart 71–100 (30%); the final else is never taken with this
        // range.
        int RandomReward = UnityEngine.Random.Range(1, 101);
        if (RandomReward <= 30) { ADReward = EnumState.enumADRewardType.Broom; GameVideoLabel.text = DataTableManager.GetTableString(4001); }
        else if (RandomReward > 30 && RandomReward <= 50) { ADReward = EnumState.enumADRewardType.Whistle; GameVideoLabel.text = DataTableManager.GetTableString(4002); }
        else if (RandomReward > 50 && RandomReward <= 70) { ADReward = EnumState.enumADRewardType.DoubleFish; GameVideoLabel.text = DataTableManager.GetTableString(4003); }
        else if (RandomReward > 70 && RandomReward <= 100) { ADReward = EnumState.enumADRewardType.Heart; GameVideoLabel.text = DataTableManager.GetTableString(4004); }
        else { print("廣告有錯 機率不對 !"); ADReward = EnumState.enumADRewardType.Heart; GameVideoLabel.text = DataTableManager.GetTableString(4004); }

        // A second roll from 51 to 100, half the cases, offers the video button in place of Try
        // Again.
        if (UnityEngine.Random.Range(1, 101) > 50)
        {
            GameOverObj.Find("Bot/Objects/TryAgain").gameObject.SetActive(false);
            GameOverObj.Find("Bot/Objects/Video").gameObject.SetActive(true);
        }
        else
        {
            GameOverObj.Find("Bot/Objects/TryAgain").gameObject.SetActive(true);
            GameOverObj.Find("Bot/Objects/Video").gameObject.SetActive(false);
        }
        GameOverObj.gameObject.SetActive(true);
    }
    // 觀看影片
    public void ViewAD()
    {
        // The reward granted at the end is the ADReward chosen in RewardLoadComplete.
        ADManager.Inst.ShowRewardAD(AdRewardPlayEnd);
    }
    // 當影片讀取失敗
    private void RewardLoadFault()
    {
        // Falls back to the same layout as the offline path: Try Again shown, video hidden.
        print("回傳影片下載 - 失敗");
        GameOverObj.Find("Bot/Objects/TryAgain").gameObject.SetActive(true);
        GameOverObj.Find("Bot/Objects/Video").gameObject.SetActive(false);
        GameOverObj.gameObject.SetActive(true);
    }
    // 當影片撥放結束
    private void AdRewardPlayEnd()
    {
        // Grants one unit of the chosen reward, counts one ad view toward achievements and hides
        // both buttons.
        print("完成影片 給獎勵");
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_received");
        if (ADReward == EnumState.enumADRewardType.Broom)
        {
            UI000_Common.Inst.OpenRewardReceive("icon_02", 1);
            GameMain.saveData.Broom += 1;
        }
        else if (ADReward == EnumState.enumADRewardType.Whistle)
        {
            UI000_Common.Inst.OpenRewardReceive("icon_01", 1);
            GameMain.saveData.Whistle += 1;
        }
        else if (ADReward == EnumState.enumADRewardType.DoubleFish)
        {
            UI000_Common.Inst.OpenRewardReceive("icon_04", 1);
            GameMain.saveData.DoubleFish += 1;
        }
        else if (ADReward == EnumState.enumADRewardType.Heart)
        {
            UI000_Common.Inst.OpenRewardReceive("icon_20", 1);
            GameMain.Inst.EnergyAdd(1);
        }
        GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.ADViewAmount, 1);
        GameOverObj.Find("Bot/Objects/TryAgain").gameObject.SetActive(false);
        GameOverObj.Find("Bot/Objects/Video").gameObject.SetActive(false);
    }

    // 再來一次
    public void TryAgain()
    {
        // Same energy rule and same-penguin restart as MenuRestart, then plays the game-over
        // closing tweens; TryAgainEnd does the cleanup.
        if (GameMain.saveData.Energy <= 0)
        {
            UI000_Common.Inst.OpenBillBoard(DataTableManager.GetTableString(4018));
        }
        else
        {
            GameMain.Inst.EnergyMinus(1);
            BattleMain.Inst.StartGame(GameMain.Inst.TakeBattleData(GameMain.Inst.PenguinCollection.IndexOf(BattleMain.Inst.BattleData.Penguin)));
            GameOverTop.PlayForward();
            GameOverBot.PlayForward();
        }
    }
    public void TryAgainEnd()
    {
        // Tweens whose parent is GameOver (Top and Bot) are rewound and disabled, deeper ones are
        // rewound and replayed, and the panel is hidden.
        UITweener[] TweenCollection = GameOverObj.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < TweenCollection.Length; i++)
        {
            if (TweenCollection[i].transform.parent.name == "GameOver")
            {
                TweenCollection[i].ResetToBeginning();
                TweenCollection[i].enabled = false;
            }
            else
            {
                TweenCollection[i].ResetToBeginning();
                TweenCollection[i].PlayForward();
            }
        }
        GameOverObj.gameObject.SetActive(false);
    }
    // 遊戲結束關閉
    public void CloseGameOver()
    {
        // Follows the MenuQuit sequence, but resets the game-over panel's tweens instead of the
        // menu's before returning to the login UI.
        UI000_Common.Inst.OpenTransferPlank();
        CloseAllBattlePartical();
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_p0023");
        ParticlePool.Inst.LoadParticle(23).gameObject.SetActive(true);

        UI000_Common.Inst.OpenTransferPlank();
        CorutineInstance.Inst.TimeWaitEventStart(null, 2f, delegate
        {
            UITweener[] TweenCollection = GameOverObj.GetComponentsInChildren<UITweener>();
            for (int i = 0; i < TweenCollection.Length; i++)
            {
                if (TweenCollection[i].transform.parent.name == "GameOver")
                {
                    TweenCollection[i].ResetToBeginning();
                    TweenCollection[i].enabled = false;
                }
                else
                {
                    TweenCollection[i].ResetToBeginning();
                    TweenCollection[i].PlayForward();
                }
            }
            // 關閉 UI 並 回復遊戲原樣
            GameOverObj.gameObject.SetActive(false);
            BattleMain.Inst.gameObject.SetActive(false);
            UI000_Common.Inst.CloseTransferPlank();
            GameMain.Inst.ShowUI(EnumState.UIMember.UI001_Login);
        });
    }
    #endregion

    #region Combo 特效
    public void ShowComboLabelText(string Text)
    {
        // Activates the label and its parent ComboEffects, because ResetUI003 hides that parent as
        // a child of ResetAndDisableTweens.
        Combo_Label_Text.GetComponent<UILabel>().text = Text;
        UITweener[] TweenCollection = Combo_Label_Text.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < TweenCollection.Length; i++)
        {
            TweenCollection[i].ResetToBeginning();
            TweenCollection[i].PlayForward();
        }

        Combo_Label_Text.gameObject.SetActive(true);
        Combo_Label_Text.parent.gameObject.SetActive(true);
    }
    public void ShowComboLabelScore(string Score)
    {
        // Works like ShowComboLabelText for the score label; ScoreSplish calls both for each combo
        // step.
        Combo_Label_Score.GetComponent<UILabel>().text = Score;
        UITweener[] TweenCollection = Combo_Label_Score.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < TweenCollection.Length; i++)
        {
            TweenCollection[i].ResetToBeginning();
            TweenCollection[i].PlayForward();
        }

        Combo_Label_Score.gameObject.SetActive(true);
        Combo_Label_Score.parent.gameObject.SetActive(true);
    }
    #endregion

    // 關閉當局內正在撥放的動畫
    void CloseAllBattlePartical()
    {
        // Effects are only hidden, not released, so the same pooled objects are reused;
        // GameStartTweenEnd reactivates LastRowHintFx when the next game starts.
        if (PlankFx != null)
        {
            PlankFx.gameObject.SetActive(false);
        }
        if (LastRowHintFx != null)
        {
            LastRowHintFx.gameObject.SetActive(false);
        }
        if (ItemUseHintFx != null)
        {
            ItemUseHintFx.gameObject.SetActive(false);
        }
    }
}
