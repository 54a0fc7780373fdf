/*
 * Holds a penguin's animation atlas and a list of plank class names, filled with a default set on
 * construction and extendable by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractPenguinData
{
    [HideInInspector]
    protected UIAtlas _AnimationAtlas;  
    protected List<string> PlankClassReflection;

    public AbstractPenguinData()
    {
        PlankClassReflection = new List<string>();
        // Called from the constructor, so an override runs before the derived constructor body.
        PenguinOwnPlank();
    }

    public UIAtlas AnimationAtlas
    {
        get { return _AnimationAtlas; }
        set { _AnimationAtlas = value; }
    }

    //道具
    public virtual void PenguinOwnPlank()
    {
        // A new list is made rather than cleared, so a list returned earlier by
        // TakePlankClassReflection keeps its old contents.
        PlankClassReflection = new List<string>();
        PlankClassReflection.Add("IcePlank");
        PlankClassReflection.Add("IceDoublePlank");
        PlankClassReflection.Add("IceColumnAllPlusOnePlank");
        PlankClassReflection.Add("IceAroundEightPlusOnePlank");
        PlankClassReflection.Add("IceFourCornerPlusOnePlank");
        PlankClassReflection.Add("IceFourSidePlusOnePlank");
        PlankClassReflection.Add("IceRightSidePlusOnePlank");
        PlankClassReflection.Add("IceDownSidePlusOnePlank");
        PlankClassReflection.Add("IceLeftSidePlusOnePlank");
        PlankClassReflection.Add("IceUpSidePlusOnePlank");
        PlankClassReflection.Add("IceRowAllPlusOnePlank");
    }	
    //添加道具
    public virtual void AddPenguinOwnPlank(string PlankName)
    {
        PlankClassReflection.Add(PlankName);
    }

    public virtual List<string> TakePlankClassReflection()
    {
        // Returns the live list, so changes by callers alter this data.
        return PlankClassReflection;
    }
}
