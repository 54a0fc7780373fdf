/// <summary>
/// Penguin 5: the base plank pool plus its own IceAroundEightPlusTwoPlank.
/// </summary>
public class Penguin_5 : AbstractPenguin
{
    public Penguin_5(AbstractPenguinData data) : base(data)
    {
    }

    public override void ResetPenguinData()
    {
        // Rebuilds the base pool, then adds this penguin's own plank; BattleMain.Init calls this
        // before the first plank is drawn.
        base.ResetPenguinData();
        Data.AddPenguinOwnPlank("IceAroundEightPlusTwoPlank");
    }
}
