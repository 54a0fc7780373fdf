/*
 * Base MonoBehaviour whose virtual Init is empty, left for subclasses to override.
 */
using UnityEngine;

public class AbstractUI : MonoBehaviour
{
    public AbstractUI()
    {
    }

    public virtual void Init()
    {
    }
}
