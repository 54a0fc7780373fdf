/*
 * Bundles the penguin and items BattleMain.Init reads, which needs at least three items.
 */
using System.Collections.Generic;

public class AbstraceBattleData
{
    public AbstractPenguin Penguin;
    public List<AbstractItem> TakeItem;
}
