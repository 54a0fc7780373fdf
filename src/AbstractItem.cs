/*
 * Base for usable items that act either on map tiles or on enemy objects; each targeting, execute
 * and end step has one overload per target kind, and the end step resets tile colors or hides
 * enemy aim markers.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractItem
{
    protected int Amount; //可使用次數, -1為無限制
    private int _UseAmount;

    public AbstractItem(int amount)
    {
        Amount = amount;
        UseAmount = 0;
    }

    public int UseAmount
    {
        get { return _UseAmount; }
        set
        {
            // Floors the use count at zero; a negative value such as -1 stores 0.
            _UseAmount= Mathf.Clamp(value, 0, value);
        }
    }

    public virtual void HilightItemTarget(List<List<AbstractTile>> MapTiles) //選定拼板後，相對應的道具表現
    {

    }

    public virtual void HilightItemTarget(List<GameObject> EnemysObj)
    {

    }

    public virtual void ExcuteItem(List<List<AbstractTile>> MapTiles, AbstractTile Tile)
    {
        
    }

    public virtual void ExcuteItem(List<GameObject> Enemys, int EnemyIndex) //使用道具在敵人物件
    {

    }

    public virtual void EndExcuteItem(List<List<AbstractTile>> MapTiles) //結束瞄準階段
    {
        for (int i = 0; i < MapTiles.Count; i++)
        {
            for (int j = 0; j < MapTiles[i].Count; j++)
            {
                MapTiles[i][j].SetBaseSpriteColor(AbstractTile.enumTileBaseColor.Normal);
            }
        }
    }

    public virtual void EndExcuteItem(List<GameObject> Enemys) //結束瞄準階段
    {
        for (int i = 0; i < Enemys.Count; i++)
        {
            // Each enemy object needs a Button/Aim child, or Find returns null and the access
            // throws.
            Transform AimSp = Enemys[i].transform.Find("Button/Aim").transform;
            AimSp.gameObject.SetActive(false);
        }
    }

    public virtual int TakeAmount() //取得限制次數
    {
        return Amount;
    }
}
