/*
 * Base for enemies that wait a number of rounds: overridable init hooks set the appear and
 * countdown rounds, callers decrement the countdown, and appear and disappear are forwarded to
 * BattleMain.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractEnemy
{
    protected int AppearRound; //出現回合
    private int _CountdownRound;

    public AbstractEnemy()
    {
        // Overrides of both hooks run here, before the derived constructor body.
        InitCountdownRound();
        InitAppearRound();
    }

    protected int CountdownRound
    {
        get { return _CountdownRound; }
        set
        {
            // Floors at zero: 2 minus 5 gives -3, stored as 0.
            _CountdownRound = Mathf.Clamp(value, 0, value);
        }
    }

    public virtual void InitAppearRound()
    {

    }

    public virtual void InitCountdownRound()
    {

    }

    public virtual void MinusCountdownRound(int MinusCount)
    {
        CountdownRound -= MinusCount;
    }

    public virtual int TakeCountdownRound()
    {
        return CountdownRound;
    }

    public virtual int TakeAppearRound()
    {
        return AppearRound;
    }

    public virtual void EnemyAppear() //敵人出現時的動畫表現
    {
        BattleMain.Inst.Delegate_EnemyAppear(this);
    }

    public virtual void EnemyDisAppear() //敵人消失時的動畫表現
    {
        BattleMain.Inst.Delegate_EnemyDisAppear(this);
    }

    public virtual void ExcuteAttack(List<List<AbstractTile>> Tiles) //敵人進入點選狀態時的動畫表現
    {

    }

    public virtual string TakeIconString()
    {
        return string.Empty;
    }
}
