/// <summary>
/// Adds nothing to AbstraceBattleData and carries only the inherited penguin and item list.
/// </summary>
public class BattleData : AbstraceBattleData   {

}
