using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item used on enemies: the whistle drives the chosen enemy away.
/// </summary>
public class Whistle : AbstractItem
{
    public Whistle(int amount) : base(amount)
    {
    }

    public override void HilightItemTarget(List<GameObject> EnemysObj)
    {
        for (int i = 0; i < EnemysObj.Count; i++)
        {
            // A plain AbstractEnemy marks an empty slot; only slots holding an enemy show the aim.
            if (BattleMain.Inst.EnemyCollection[i].GetType() != typeof(AbstractEnemy))
            {
                EnemysObj[i].transform.Find("Button/Aim").gameObject.SetActive(true);
            }
        }
    }

    public override void ExcuteItem(List<GameObject> Enemys, int EnemyIndex)
    {
        FXMotion fx;
        // Taps on an empty slot do nothing and leave the item state unchanged.
        if (BattleMain.Inst.EnemyCollection[EnemyIndex].GetType() != typeof(AbstractEnemy))
        {
            fx = ParticlePool.Inst.LoadParticle(19);
            if (fx != null)
            {
                SoundManager.Inst.PlaySFX("Sound/SFX/sfx_item_whistle");
                List<DestroySelf.DelDestorySelfEvent> del = new List<DestroySelf.DelDestorySelfEvent>();
                // The enemy leaves and one whistle is spent only once the effect ends.
                del.Add(() =>
                {
                    BattleMain.Inst.EnemyCollection[EnemyIndex].EnemyDisAppear();
                    Amount--;
                    UseAmount += 1;
                    GameMain.saveData.Whistle -= 1;
                    GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.ItemUseAmount, 1);
                    GameMain.Inst.Save();
                    EndExcuteItem(Enemys);
                    BattleMain.Inst.Delegate_ItemUseComplete();
                });
                fx.PlayNormal(Enemys[EnemyIndex].transform.position, del);
                // Using and the paused game clock block further input until
                // Delegate_ItemUseComplete runs.
                BattleMain.Inst.ItemUseState = EnumState.enumItemUseState.Using;
                BattleMain.Inst.IsGameTimeContinue = false;
            }
        }
    }
}
