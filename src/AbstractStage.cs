/*
 * Holds one stage's counters and timers over the tile grid, and gives default rules that
 * subclasses may override. BattleMain stores a NormalStage in a field of this type. CaculatorRound
 * hands it the live grid through StartRoundProcess, LateUpdate counts GarbageThrowTime down each
 * frame, and TakeThrowGarbageTile is asked for a tile once the timer reaches zero. The setters
 * clamp level, game time and throw timer into fixed ranges.
 */
using System.Collections.Generic;
using UnityEngine;
public class AbstractStage : IStage
{
    private int _level;
    private float _GameLastTime;
    protected float GarbageThrowSecond;
    private float _GarbageThrowTime;
    protected int DeleteRowRecord;

    protected uint StageScore;
    protected uint TotalRound;

    protected List<List<AbstractTile>> MapData;
    private uint _ClearGarbageAmount;
    private uint _PenguinEatAmount;
    protected bool ToTakeEnemy;
    protected List<int> UninterruptedScores = new List<int>();
    public AbstractStage(List<List<AbstractTile>> Tiles)
    {
        this.MapData = Tiles;
        Level = 1;
        // Starts at the clamp's upper bound of 60 seconds.
        GameLastTime = CommonConst.GAME_STAGE_TOTAL_TIME;
        GarbageThrowSecond = 25f;
        TotalRound = 0;
        // GarbageThrowSecond must be set before this line. The setter clamps to [0,
        // GarbageThrowSecond], so with GarbageThrowSecond still 0 the timer would start at 0 and
        // the first garbage throw would come at once.
        GarbageThrowTime = GarbageThrowSecond;
        ClearGarbageAmount = 0;
        PenguinEatAmount = 0;

    }
    virtual protected int Level
    {
        get
        {
            return _level;
        }
        set
        {
            // Keeps the level within 1 to 15, so setting 20 stores 15 and setting 0 stores 1.
            _level = Mathf.Clamp(value, 1, 15);

        }
    }
    public float GameLastTime
    {
        get
        {
            return _GameLastTime;
        }
        set
        {
            _GameLastTime = Mathf.Clamp(value, 0f, CommonConst.GAME_STAGE_TOTAL_TIME);
        }
    }
    public float GarbageThrowTime
    {
        get
        {

            return _GarbageThrowTime;
        }
        set
        {
            // The timer never goes below 0, so BattleMain's check for <= 0 sees exactly 0 after an
            // overshooting frame; for example, 0.01 minus a 0.016 frame stores 0.
            _GarbageThrowTime = Mathf.Clamp(value, 0f, GarbageThrowSecond);
        }
    }
    public uint ClearGarbageAmount
    {
        get
        {
            return _ClearGarbageAmount;
        }
        set
        {
            _ClearGarbageAmount = value;
        }
    }
    public uint PenguinEatAmount
    {
        get
        {
            return _PenguinEatAmount;
        }
        set
        {
            _PenguinEatAmount = value;
        }
    }

    /// <summary>
    /// Overrides that skip this base call leave MapData and TotalRound unchanged.
    /// </summary>
    virtual public void StartRoundProcess(List<List<AbstractTile>> Tiles)
    {
        MapData = Tiles;
        TotalRound++;
    }
    virtual public void Scoring(bool ToTakeEnemy = true)
    {

    }
    virtual public int TakeLevel()
    {
        return Level;
    }
    virtual public uint TakeScore()
    {
        return StageScore;
    }
    virtual public int TakeDeleteRowDemand()
    {
        return 1;
    }
    virtual public int TakeLevelUpDemandRowAmount()
    {
        return 0;
    }
    virtual public void DeleteRowProcess()
    {

    }
    virtual public void CheckGameState()
    {

    }
    /// <summary>
    /// Returning null leaves BattleMain's timer at 0, so it asks again every frame until a tile
    /// comes back.
    /// </summary>
    virtual public AbstractTile TakeThrowGarbageTile()
    {
        return null;
    }
    virtual public void ResetThrowGarbageSecond()
    {
        GarbageThrowTime = GarbageThrowSecond;
    }
    virtual public float TakeThrowGarbageSecond()
    {
        return GarbageThrowSecond;
    }
    virtual public void TakeEnemy()
    {

    }
    virtual public bool CheckingGameEnd()
    {
        return false;
    }
    /// <summary>
    /// Returns the list itself, so callers see later changes to its contents and can make their
    /// own.
    /// </summary>
    public List<int> TakeUninterruptedScores()
    {
        return UninterruptedScores;
    }

    /// <summary>
    /// Needs BattleMain.Init to have filled ItemCollection. Use amounts of 2, 0 and 1 give 3.
    /// </summary>
    public int TakeItemUseAmount()
    {
        int Counter = 0;
        for (int i = 0; i < BattleMain.Inst.ItemCollection.Count; i++)
        {
            Counter += BattleMain.Inst.ItemCollection[i].UseAmount;
        }
        return Counter;
    }
}
