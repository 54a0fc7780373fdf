/// <summary>
/// Penguin 1: the base plank pool plus its own IceLeftAndRightSidePlusOnePlank.
/// </summary>
public class Penguin_1 : AbstractPenguin
{
    public Penguin_1(AbstractPenguinData data) : base(data)
    {
    }

    public override void ResetPenguinData()
    {
        // Rebuilds the base pool, then adds this penguin's own plank; BattleMain.Init calls this
        // before the first plank is drawn.
        base.ResetPenguinData();
        Data.AddPenguinOwnPlank("IceLeftAndRightSidePlusOnePlank");
    }
}
