/*
 * Wraps a penguin data object and hands out its plank name list; resetting refills that list in
 * the data.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractPenguin
{
    protected AbstractPenguinData Data;

    public AbstractPenguin(AbstractPenguinData data)
    {
        Data = data;
    }

    public void SetData(AbstractPenguinData data)
    {

    }
    //取得道具
    public virtual List<string> TakePlank()
    {
        return Data.TakePlankClassReflection();
    }
    //外觀
    public virtual void ReviewUI()
    {
        
    }
    //資料
    public AbstractPenguinData TakeData()
    {
        return Data;
    }

    public virtual void ResetPenguinData()
    {
        // Replaces the data's list with the default set, dropping any names added later.
        Data.PenguinOwnPlank();
    }

    public virtual string TakeName()
    {
        return "abab";
    }
}
