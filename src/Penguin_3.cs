/// <summary>
/// Penguin 3: the base plank pool plus its own IceColumnAndRowAllPlusOnePlank.
/// </summary>
public class Penguin_3 : AbstractPenguin
{
    public Penguin_3(AbstractPenguinData data) : base(data)
    {
    }

    public override void ResetPenguinData()
    {
        // Rebuilds the base pool, then adds this penguin's own plank; BattleMain.Init calls this
        // before the first plank is drawn.
        base.ResetPenguinData();
        Data.AddPenguinOwnPlank("IceColumnAndRowAllPlusOnePlank");
    }
}
