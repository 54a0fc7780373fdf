/// <summary>
/// Penguin 2: the base plank pool plus its own IceTriplePlank.
/// </summary>
public class Penguin_2 : AbstractPenguin
{
    public Penguin_2(AbstractPenguinData data) : base(data)
    {
    }

    public override void ResetPenguinData()
    {
        // Rebuilds the base pool, then adds this penguin's own plank; BattleMain.Init calls this
        // before the first plank is drawn.
        base.ResetPenguinData();
        Data.AddPenguinOwnPlank("IceTriplePlank");
    }
}
