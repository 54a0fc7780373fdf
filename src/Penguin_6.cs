/// <summary>
/// Penguin 6: the base plank pool plus its own IceFourCornerDoublePlank.
/// </summary>
public class Penguin_6 : AbstractPenguin
{
    public Penguin_6(AbstractPenguinData data) : base(data)
    {
    }

    public override void ResetPenguinData()
    {
        // Rebuilds the base pool, then adds this penguin's own plank; BattleMain.Init calls this
        // before the first plank is drawn.
        base.ResetPenguinData();
        Data.AddPenguinOwnPlank("IceFourCornerDoublePlank");
    }
}
