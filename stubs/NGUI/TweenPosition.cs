// Stand-in for NGUI's TweenPosition: starts at localPosition from, ends at localPosition to.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void SetStartState()
    {
        transform.localPosition = from;
    }

    protected override void SetEndState()
    {
        transform.localPosition = to;
    }
}
