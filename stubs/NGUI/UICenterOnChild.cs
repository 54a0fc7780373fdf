// Stand-in for NGUI's UICenterOnChild: the centred object is the one CenterOn chose, else the first active child.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    GameObject centered;

    public GameObject centeredObject
    {
        get
        {
            if (centered != null)
            {
                return centered;
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    return transform.GetChild(i).gameObject;
                }
            }
            return null;
        }
    }

    public void CenterOn(Transform target)
    {
        centered = target.gameObject;
    }
}
