using UnityEngine;

/// <summary>
/// Battle background: shows the battle's penguin and its current action.
/// </summary>
public class UI004_BattleBg : AbstractUI
{
    public static UI004_BattleBg Inst;

    UISprite PenguinSprite;

    void Awake()
    {
        Inst = this;
        PenguinSprite = transform.Find("Penguin").GetComponent<UISprite>();
    }

    public override void Init()
    {
        PenguinSprite.atlas = BattleMain.Inst.BattleData.Penguin.TakeData().AnimationAtlas;
        SetPenguinAction(CommonConst.PENGUIN_ACTION_PREFIX_IDLE);
    }

    /// <summary>
    /// Switches the penguin to the action whose sprites start with Prefix (CommonConst
    /// PENGUIN_ACTION_PREFIX_*), from its first frame, e.g. "eat_00".
    /// </summary>
    public void SetPenguinAction(string Prefix)
    {
        PenguinSprite.spriteName = Prefix + "_00";
    }
}
