using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools particle effects per id. The prefab of id n is Resources/Particle/n; instances live under
/// this object and an inactive one is reused.
/// </summary>
public class ParticlePool : MonoBehaviour
{
    public static ParticlePool Inst;

    Dictionary<ushort, List<FXMotion>> Pool = new Dictionary<ushort, List<FXMotion>>();

    void Awake()
    {
        Inst = this;
    }

    /// <summary>
    /// Returns an active effect of this id (DestroySelf hides it again when it ends), or null when
    /// the id has no prefab.
    /// </summary>
    public FXMotion LoadParticle(ushort id)
    {
        List<FXMotion> list;
        if (!Pool.TryGetValue(id, out list))
        {
            list = new List<FXMotion>();
            Pool.Add(id, list);
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].gameObject.activeSelf)
            {
                list[i].gameObject.SetActive(true);
                return list[i];
            }
        }
        GameObject prefab = Resources.Load("Particle/" + id) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        GameObject inst = Instantiate(prefab);
        inst.transform.SetParent(transform);
        FXMotion fx = inst.GetComponent<FXMotion>();
        list.Add(fx);
        return fx;
    }
}
