/// <summary>
/// Penguin 4: the base plank pool plus its own IceFourSideDoublePlank.
/// </summary>
public class Penguin_4 : AbstractPenguin
{
    public Penguin_4(AbstractPenguinData data) : base(data)
    {
    }

    public override void ResetPenguinData()
    {
        // Rebuilds the base pool, then adds this penguin's own plank; BattleMain.Init calls this
        // before the first plank is drawn.
        base.ResetPenguinData();
        Data.AddPenguinOwnPlank("IceFourSideDoublePlank");
    }
}
