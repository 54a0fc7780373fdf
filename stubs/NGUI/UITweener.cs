// Stand-in for NGUI's UITweener: ResetToBeginning sets the start state, PlayForward enables it and sets the end state at once.
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public void ResetToBeginning()
    {
        SetStartState();
    }

    public void PlayForward()
    {
        enabled = true;
        SetEndState();
    }

    protected virtual void SetStartState()
    {
    }

    protected virtual void SetEndState()
    {
    }
}
