/*
 * Runs one battle on a grid of 7 rows by 5 tiles: it builds the board, counts down garbage throws,
 * routes tile clicks to items or planks, and slides rows down as they are cleared. Awake stores
 * the singleton Inst and points each public delegate at a handler here, so other classes call back
 * through Inst. StartGame must come first, because Init fills Tiles, the plank queue, enemies,
 * items and a NormalStage. After that, LateUpdate and TileClick share ThrowGarbageState,
 * ItemUseState and ThrowTile so that garbage throws, item use and plank moves do not overlap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class BattleMain : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so any code that reads Inst before this object wakes gets null.
    /// </summary>
    public static BattleMain Inst;

    [HideInInspector]
    public EnumState.enumThrowGarbageState ThrowGarbageState;
    [HideInInspector]
    public int GoalCancelColumnFish = 4;

    [HideInInspector]
    public GameObject TileRefence;
    [HideInInspector]
    public GameObject TileCollection;
    /// <summary>
    /// Indexed Tiles[y][x] with 7 rows of 5 tiles each. Row 0 sits at local y 0 and higher rows sit
    /// above it. Removing a row shifts every later index down by one.
    /// </summary>
    [HideInInspector]

    public List<List<AbstractTile>> Tiles;
    /// <summary>
    /// A queue of three planks. TileClick uses index 0 and appends a fresh random plank, so the
    /// count stays at three.
    /// </summary>
    [HideInInspector]
    public List<AbstractPlank> PlankCollection;
    [HideInInspector]
    public List<AbstractEnemy> EnemyCollection;
    [HideInInspector]
    public List<AbstractItem> ItemCollection;
    public AbstractItem ItemCurrentUse;

    /// <summary>
    /// Awake points each delegate at the matching handler below, so reassigning one reroutes that
    /// callback for every caller that goes through Inst.
    /// </summary>
    public delegate void DelPlankComplete();
    public DelPlankComplete Delegate_PlankComplete;
    public delegate void DelStageLevelContinue();
    public DelStageLevelContinue Delegate_StageLevelContinue;
    public delegate void DelStageLevelUp();
    public DelStageLevelUp Delegate_StageLevelUp;
    public delegate void DelDeleteWholeColumnComplete(List<int> EveryRowScore);
    public DelDeleteWholeColumnComplete Delegate_DeleteWholeColumnComplete;
    public delegate void DelItemUseComplete();
    public DelItemUseComplete Delegate_ItemUseComplete;
    public delegate void DelEnemyAppear(AbstractEnemy Enemy);
    public DelEnemyAppear Delegate_EnemyAppear;
    public delegate void DelEnemyDisAppear(AbstractEnemy Enemy);
    public DelEnemyDisAppear Delegate_EnemyDisAppear;
    public delegate void DelGameOver();
    public DelGameOver Delegate_GameOver;

    /// <summary>
    /// Holds one entry per row of Tiles, 7 in all. CancelTileColumn drops an entry and appends 0,
    /// so the count stays at 7.
    /// </summary>
    [HideInInspector]
    public List<int> ColumnScore;
    [HideInInspector]
    public int GameScore;
    [HideInInspector]
    public bool IsGameTimeContinue;
    [HideInInspector]
    public EnumState.enumItemUseState ItemUseState;

    private AbstractPenguin Penguin;
    public AbstractStage Stage;

    public AbstraceBattleData BattleData;
    [HideInInspector]
    public int PreStageScore;

    /// <summary>
    /// The tile most recently picked for a garbage throw. TileClick ignores clicks on it so a plank
    /// cannot act on it.
    /// </summary>
    private AbstractTile ThrowTile;
    private void Awake()
    {
        Inst = this;
        TileRefence = transform.Find("TileInst").gameObject;
        TileCollection = transform.Find("TileCollection").gameObject;
        Delegate_PlankComplete = new DelPlankComplete(CaculatorRound);
        Delegate_StageLevelContinue = new DelStageLevelContinue(StageLevelContinue);
        Delegate_DeleteWholeColumnComplete = new DelDeleteWholeColumnComplete(DeleteWholeColumnProcess);
        Delegate_StageLevelUp = new DelStageLevelUp(StageLevelUp);
        Delegate_ItemUseComplete = new DelItemUseComplete(ItemUseComplete);
        Delegate_EnemyAppear = new DelEnemyAppear(EnemyAppear);
        Delegate_EnemyDisAppear = new DelEnemyDisAppear(EnemyDisAppear);
        Delegate_GameOver = new DelGameOver(GameOver);
    }
    public void StartGame(AbstraceBattleData _BattleData)
    {
        Init(_BattleData);
        UI003_Battle.Inst.ReviewUI();
        UI004_BattleBg.Inst.Init();
        UI003_Battle.Inst.ResetUI003();
        // Counts one played game toward its achievement each time a battle starts.
        GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.GamePlaytAmount, 1);
        UI000_Common.Inst.CloseTransferPlank();
    }
    private void Init(AbstraceBattleData _BattleData)
    {
        this.gameObject.SetActive(true);
        // Penguin data is reset before anything reads it. ItemCollection below takes the first
        // three entries of TakeItem, so a shorter list throws.
        _BattleData.Penguin.ResetPenguinData();
        BattleData = _BattleData;
        // Clicks stay ignored until StageLevelContinue sets this to true. The garbage countdown in
        // LateUpdate does not wait for it.
        IsGameTimeContinue = false;
        ThrowGarbageState = EnumState.enumThrowGarbageState.CountSecond;
        ItemUseState = EnumState.enumItemUseState.None;
        ThrowTile = null;
        PreStageScore = 0;
        GameMain.Inst.GameState = EnumState.enumGameState.Playing;
        Inst.ThrowGarbageState = EnumState.enumThrowGarbageState.CountSecond;
        Penguin = _BattleData.Penguin;
        ColumnScore = new List<int>();
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            ColumnScore.Add(0);
        }
        // Destroy is deferred to the end of the frame, so childCount does not shrink inside the
        // loop and index i reaches every old tile. The AbstractTile component is removed at once.
        for (int i = 0; i < TileCollection.transform.childCount; i++)
        {
            DestroyImmediate(TileCollection.transform.GetChild(i).GetComponent<AbstractTile>());
            Destroy(TileCollection.transform.GetChild(i).gameObject);
        }
        Tiles = new List<List<AbstractTile>>();
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            Tiles.Add(new List<AbstractTile>());
        }

        // Each call appends five tiles, which gives rows 0 to 6.
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            Tiles[i].AddRange(TakeTileNewRow());
        }
        PlankCollection = new List<AbstractPlank>();
        PlankCollection.Add(TakePlank());
        PlankCollection.Add(TakePlank());
        PlankCollection.Add(TakePlank());
        EnemyCollection = new List<AbstractEnemy>();
        for (int i = 0; i < CommonConst.GAME_ENEMY_TOTAL; i++)
        {
            EnemyCollection.Add(new AbstractEnemy());
        }
        ItemCollection = new List<AbstractItem>();
        ItemCollection.Add(this.BattleData.TakeItem[0]);
        ItemCollection.Add(this.BattleData.TakeItem[1]);
        ItemCollection.Add(this.BattleData.TakeItem[2]);
        // The stage keeps a reference to this same Tiles list.
        Stage = new NormalStage(Tiles);
        ResetTileCoordinate();

    }
    private void LateUpdate()
    {
        // The countdown runs only while the game is Playing and the state is CountSecond. During a
        // throw the state is Throw, and this block is skipped until the particle callback restores
        // CountSecond.
        if (GameMain.Inst.GameState == EnumState.enumGameState.Playing && Inst.ThrowGarbageState == EnumState.enumThrowGarbageState.CountSecond)
        {

            if (Inst.ItemUseState == EnumState.enumItemUseState.Using)
            {
                // Item use pauses the countdown, and the timer keeps its value.
                return;
            }
            else if (Stage.GarbageThrowTime <= 0)
            {
                // If no tile comes back, or particle 14 fails to load, the state stays CountSecond
                // and the timer stays at 0, so the throw is retried next frame.
                AbstractTile _GarbageTile = Stage.TakeThrowGarbageTile();
                ThrowTile = _GarbageTile;
                if (_GarbageTile != null)
                {
                    var FX = ParticlePool.Inst.LoadParticle(14);
                    if (FX != null)
                    {
                        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice");
                        List<DestroySelf.DelDestorySelfEvent> DestorySelfAction = new List<DestroySelf.DelDestorySelfEvent>();
                        // Runs when the particle finishes. It swaps in the garbage tile, restarts
                        // the timer at GarbageThrowSecond, checks for game end, then reopens the
                        // countdown. After GameOver, the Playing check keeps LateUpdate idle.
                        DestorySelfAction.Add(() =>
                             {
                                 if (_GarbageTile != null)
                                 {
                                     CommonFunction.CommonReplaceTile(Tiles, _GarbageTile, _GarbageTile, _GarbageTile as GarbageTile);
                                 }
                                 Stage.ResetThrowGarbageSecond();

                                 if (Stage.CheckingGameEnd())
                                 {
                                     Inst.Delegate_GameOver();
                                 }
                                 ThrowGarbageState = EnumState.enumThrowGarbageState.CountSecond;
                             }
                        );
                        FX.PlayNormal(_GarbageTile.transform.position, DestorySelfAction);

                        // Set after the effect starts, so later frames skip the countdown until
                        // the callback above runs.
                        ThrowGarbageState = EnumState.enumThrowGarbageState.Throw;
                    }
                }

            }
            else
            {
                Stage.GarbageThrowTime -= Time.deltaTime;
                // Passes the fraction of the throw interval that is left; 12.5 of 25 seconds gives
                // 0.5.
                UI003_Battle.Inst.SetTimeLine(Stage.GarbageThrowTime / Stage.TakeThrowGarbageSecond());
            }
        }
    }
    /// <summary>
    /// 重制所有格子位置。
    /// </summary>
    private void ResetTileCoordinate()
    {
        // Places each tile without animation at a pitch of 210 units (200 width plus a 10 gap).
        // Tile x 2, y 3 lands at (420, 630).
        for (int y = 0; y < CommonConst.TILE_MAP_HEIGHT; y++)
        {
            for (int x = 0; x < CommonConst.TILE_MAP_WITHD; x++)
            {
                Tiles[y][x].transform.localPosition = new Vector3(CommonConst.TILE_WITDH * x + CommonConst.TILE_OFFSET * x, CommonConst.TILE_WITDH * y + CommonConst.TILE_OFFSET * y, 0);
            }
        }
    }
    /// <summary>
    /// 重制所有格子位置。
    /// </summary>
    private void ResetTileCoordinate(bool ToDeleteColumn)
    {
        // Expects the old row to be removed already and the new row appended at index 6. It parks
        // that row at y 1470, one slot above the top, then tweens every tile down 210. The new row
        // ends at 1260, and what was row 1 ends at 0.
        for (int x = 0; x < CommonConst.TILE_MAP_WITHD; x++)
        {
            Tiles[CommonConst.TILE_MAP_HEIGHT - 1][x].transform.localPosition = new Vector3(CommonConst.TILE_WITDH * x + CommonConst.TILE_OFFSET * x, CommonConst.TILE_WITDH * CommonConst.TILE_MAP_HEIGHT + CommonConst.TILE_OFFSET * CommonConst.TILE_MAP_HEIGHT, 0);
        }
        for (int y = 0; y < CommonConst.TILE_MAP_HEIGHT; y++)
        {
            for (int x = 0; x < CommonConst.TILE_MAP_WITHD; x++)
            {
                Transform TileTransform = Tiles[y][x].transform;
                // Each tile object, cloned from TileRefence, must carry a TweenPosition; otherwise
                // this returns null and the next line throws.
                TweenPosition tweenPos = TileTransform.GetComponent<TweenPosition>();
                tweenPos.from = TileTransform.localPosition;
                tweenPos.to = new Vector3(TileTransform.localPosition.x, TileTransform.localPosition.y - CommonConst.TILE_WITDH - CommonConst.TILE_OFFSET, 0);
                tweenPos.ResetToBeginning();
                tweenPos.PlayForward();
                tweenPos.enabled = true;

            }
        }

    }

    /// <summary>
    /// Takes the tile new row.
    /// </summary>
    /// <returns>The tile new row.</returns>
    private List<AbstractTile> TakeTileNewRow()
    {

        List<AbstractTile> TilesList = new List<AbstractTile>();
        List<TileData> TileDatasList = new List<TileData>();
        List<EnumState.enumTileType> PossibleList = new List<EnumState.enumTileType>();
        PossibleList.Add(EnumState.enumTileType.Normal);
        PossibleList.Add(EnumState.enumTileType.Garbage);
        List<byte> PossibleListRate = new List<byte>();
        PossibleListRate.Add(85);
        PossibleListRate.Add(15);
        List<EnumState.enumTileType> TypeList = new List<EnumState.enumTileType>();
        // Picks each slot as Normal or Garbage through CommonGetRandomOne with weights 85 and 15.
        // Once three Garbage tiles are in the row, the rest are filled with Normal, so a row never
        // holds more than three.
        for (int i = 0; i < CommonConst.TILE_MAP_WITHD; i++)
        {
            TypeList.Add(CommonFunction.CommonGetRandomOne(PossibleList, PossibleListRate));
            if (TypeList.FindAll(x =>
            {
                if (x == EnumState.enumTileType.Garbage)
                {
                    return true;
                }
                return false;
            }).Count >= 3)
            {
                // Fills the slots after index i. A third garbage at i = 3 adds 5 - 3 - 1 = 1
                // Normal, making 5 tiles; a third garbage at i = 4 adds none.
                for (int j = 0; j < CommonConst.TILE_MAP_WITHD - i - 1; j++)
                {
                    TypeList.Add(EnumState.enumTileType.Normal);
                }
                break;
            }

        }
        for (int i = 0; i < TypeList.Count; i++)
        {
            // Every new tile starts with a score of 0.
            TileData TData = CommonFunction.GetTileData(0, TypeList[i]);
            TilesList.Add(TakeOneTile(TData));
        }

        return TilesList;

    }

    private AbstractTile TakeOneTile(TileData TData)
    {
        // Clones TileRefence under TileCollection and adds the script for the tile type. A type
        // outside these five leaves AT null, and the Init call then throws.
        GameObject TileInst = NGUITools.AddChild(TileCollection, TileRefence);
        AbstractTile AT = null;
        if (TData.TileType == EnumState.enumTileType.Ice)
        {
            AT = TileInst.AddComponent<IceTile>();
        }
        else if (TData.TileType == EnumState.enumTileType.Normal)
        {
            AT = TileInst.AddComponent<NormalTile>();
        }
        else if (TData.TileType == EnumState.enumTileType.Garbage)
        {
            AT = TileInst.AddComponent<GarbageTile>();
        }
        else if (TData.TileType == EnumState.enumTileType.IceFish)
        {
            AT = TileInst.AddComponent<IceFishTile>();
        }
        else if (TData.TileType == EnumState.enumTileType.Fish)
        {
            AT = TileInst.AddComponent<FishTile>();
        }
        AT.Init(TData);
        return AT;
    }


    /// <summary>
    /// 你擊到格子後，會呼叫此動作
    /// </summary>
    /// <param name="trans">Trans.</param>
    public void TileClick(Transform trans)
    {
        // Clicks do nothing until IsGameTimeContinue is true.
        if (Inst.IsGameTimeContinue)
        {
            if (Inst.ItemUseState == EnumState.enumItemUseState.Select)
            {
                //若目前道具使用狀態如果是選擇，則執行翻牌動作。
                Inst.ItemCurrentUse.ExcuteItem(Inst.Tiles, trans.GetComponent<AbstractTile>());
            }
            else if (Inst.ItemUseState == EnumState.enumItemUseState.Using)
            {
                //若道具使用狀態如果是使用中，則buton都不做反應 ，防止同時兩功能發生使格子出現奇怪數字行為
                return;
            }
            else if (Inst.ItemUseState == EnumState.enumItemUseState.None)
            {
                AbstractTile Data = trans.GetComponent<AbstractTile>();
                // Skips the tile chosen for garbage, so a plank cannot land on it.
                if (ThrowTile != null && Data == ThrowTile)
                {
                    return;
                }

                // Only the front plank can be used. If its aim check passes, it is dequeued and a
                // new random plank is appended before it runs, so the queue has already advanced
                // when its order executes.
                AbstractPlank _UseingPlank = PlankCollection[0];
                if (_UseingPlank.AimTileChecked(Data))
                {
                    PlankCollection.RemoveAt(0);
                    PlankCollection.Add(TakePlank());
                    UI003_Battle.Inst.PlankRemoveParticalPlay();
                    _UseingPlank.ToExcuteOrder(Tiles, Data);
                }
            }
        }
    }

    /// <summary>
    /// Takes the plank.
    /// </summary>
    /// <returns>The plank.</returns>
    public AbstractPlank TakePlank()
    {
        // Penguin.TakePlank() supplies type names. Random.Range with an int max excludes the max,
        // so with 3 names the index is 0 to 2. A name Type.GetType cannot resolve gives null, and
        // CreateInstance then throws.
        Type plankType = Type.GetType(Penguin.TakePlank()[UnityEngine.Random.Range(0, Penguin.TakePlank().Count)]);
        return Activator.CreateInstance(plankType) as AbstractPlank;
    }

    /// <summary>
    /// Cancels the tile column.
    /// </summary>
    /// <param name="ColumnIndex">Column index.</param>
    private void CancelTileColumn(int ColumnIndex)
    {
        // Destroys the row's tile objects at once, then keeps ColumnScore at 7 entries by dropping
        // that index and appending 0. The Tiles entry removed is index 0, and the callers here
        // pass 0.
        List<AbstractTile> _TilesColumn = Tiles[ColumnIndex];
        for (int i = 0; i < _TilesColumn.Count; i++)
        {
            DestroyImmediate(_TilesColumn[i].gameObject);
        }
        ColumnScore.RemoveAt(ColumnIndex);
        ColumnScore.Add(0);
        Tiles.RemoveAt(0);
    }

    /// <summary>
    /// 輪次算分
    /// </summary>
    public void CaculatorRound()
    {//這個由每個木板自己執行了。
        // Hands the live grid to the stage, which stores it and counts a round. This runs through
        // Delegate_PlankComplete.
        Stage.StartRoundProcess(Tiles);
    }
    /// <summary>
    /// Deletes the each column process.
    /// </summary>
    public void DeleteEachColumnProcess()
    {
    }

    /// <summary>
    /// Deletes the whole column process.
    /// </summary>
    /// <param name="EveryRowScore">Every row score.</param>
    public void DeleteWholeColumnProcess(List<int> EveryRowScore)
    {
        // Runs as a coroutine so each row removal can wait for its animation.
        StartCoroutine(DeleteWholeColumnProcessEnd(EveryRowScore));

    }
    public IEnumerator DeleteWholeColumnProcessEnd(List<int> EveryRowScore)
    {

        // Only the Count of EveryRowScore is read here. Each entry removes one bottom row and adds
        // a fresh top row. An empty list goes straight to GameCheckFlow.
        if (EveryRowScore.Count > 0)
        {
            UI003_Battle.Inst.ScoreInterruptCountAmount = 0;
            UI004_BattleBg.Inst.SetPenguinAction(CommonConst.PENGUIN_ACTION_PREFIX_EAT);
            var _Counter = EveryRowScore.Count;
            // Every step waits 1.5 seconds, so three entries remove rows at about 0, 1.5 and 3
            // seconds. The last step uses DeleteLineEnd, which also schedules the game check and
            // the idle pose.
            for (int i = 0; i < _Counter; i++)
            {

                if (i == _Counter - 1)
                {
                    yield return DeleteLineEnd();
                }
                else
                {
                    yield return DeleteLineNormal();
                }

            }
        }
        else
        {
            GameCheckFlow();
        }

    }
    public IEnumerator DeleteLineNormal()
    {
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice plus");
        ParticlePool.Inst.LoadParticle(9);
        // Removes the bottom row and appends a new one at index 6, then tweens so the board slides
        // down one slot.
        CancelTileColumn(0);
        Tiles.Add(TakeTileNewRow());
        ResetTileCoordinate(true);
        UI003_Battle.Inst.ReviewUI();
        StartCoroutine(UI003_Battle.Inst.ScoreSplish(Stage.TakeUninterruptedScores()));
        yield return new WaitForSeconds(CommonConst.DELETE_COLUMN_ANIMATION_INTERVAL_TIME);
    }
    public IEnumerator DeleteLineEnd()
    {
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice plus");
        ParticlePool.Inst.LoadParticle(9);
        CancelTileColumn(0);
        Tiles.Add(TakeTileNewRow());
        ResetTileCoordinate(true);
        StartCoroutine(UI003_Battle.Inst.ScoreSplish(Stage.TakeUninterruptedScores()));
        // Hands GameCheckFlow and the return to the idle pose to CorutineInstance with the 1.5
        // second interval, so they follow the last slide.
        CorutineInstance.Inst.TimeWaitEventStart(null, CommonConst.DELETE_COLUMN_ANIMATION_INTERVAL_TIME,
            () =>
            {
                GameCheckFlow();
                UI004_BattleBg.Inst.SetPenguinAction(CommonConst.PENGUIN_ACTION_PREFIX_IDLE);
            }
        );
        yield return new WaitForSeconds(CommonConst.DELETE_COLUMN_ANIMATION_INTERVAL_TIME);
    }

    //虛擬遊戲過關檢查
    private void GameCheckFlow()
    {
        // Leaves game-state checks to the stage. The base AbstractStage version of this call is
        // empty.
        Stage.CheckGameState();
    }
    //道具使用完畢後的動作
    public void ItemUseComplete()
    {
        UI003_Battle.Inst.ItemClose();
        UI003_Battle.Inst.ReviewUI();
        // Scores with false, while Scoring's default is true.
        Stage.Scoring(false);
    }
    //關卡升等後的動作
    public void StageLevelUp()
    {
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_level up");
        UI003_Battle.Inst.LevelUpPlay(Stage.TakeDeleteRowDemand());
        // At a delete-row demand of exactly 10, five plank names are added to the penguin's data.
        if (Stage.TakeDeleteRowDemand() == 10)
        {
            Penguin.TakeData().AddPenguinOwnPlank("IceDownSidePlusTwoPlank");
            Penguin.TakeData().AddPenguinOwnPlank("IceFourSidePlusTwoPlank");
            Penguin.TakeData().AddPenguinOwnPlank("IceLeftSidePlusTwoPlank");
            Penguin.TakeData().AddPenguinOwnPlank("IceRightSidePlusTwoPlank");
            Penguin.TakeData().AddPenguinOwnPlank("IceUpSidePlusTwoPlank");
        }
        UI003_Battle.Inst.ReviewUI();
    }
    //關卡升等後的時間繼續動作
    public void StageLevelContinue()
    {
        Inst.IsGameTimeContinue = true;
        UI003_Battle.Inst.ReviewUI();
    }
    //敵人出現觸發動作
    public void EnemyAppear(AbstractEnemy Enemy)
    {
        // IndexOf gives the enemy's slot, 0 to 6. An enemy that is not in EnemyCollection gives
        // -1.
        UI003_Battle.Inst.EnemyStartAppearTween(EnemyCollection.IndexOf(Enemy));
    }
    //敵人消失觸發動作
    public void EnemyDisAppear(AbstractEnemy Enemy)
    {
        UI003_Battle.Inst.EnemyStartDisappearTween(EnemyCollection.IndexOf(Enemy));
    }

    //遊戲結束的動作
    public void GameOver()
    {
        // Setting GameOver stops LateUpdate's countdown. The final score, level, cleared garbage
        // and eaten count are then reported as achievements, with the level converted to uint.
        GameMain.Inst.GameState = EnumState.enumGameState.GameOver;
        UI003_Battle.Inst.GameOverShow();
        GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.HighScore, Stage.TakeScore());
        GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.HighLevel, Convert.ToUInt32(Stage.TakeLevel()));
        GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.ClearGarbage, Stage.ClearGarbageAmount);
        GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.PenguinEatAmount, Stage.PenguinEatAmount);
    }



}
