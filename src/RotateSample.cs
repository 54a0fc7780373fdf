/// <summary>
/// Rotate sample.
/// This sample rotates a cube by 1/4 rotation on the X axis
/// indefinitely in a ping pong type loop at a speed of 1 second
/// per iteration using the easeInOutBack ease type
/// with a .4 second delay before starting
/// </summary>

using UnityEngine;

public class RotateSample : MonoBehaviour
{
    void Start()
    {
        // iTween reads RotateBy amounts as fractions of a full turn, so 0.25 is a quarter turn
        // about x, repeated back and forth.
        iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
    }
}
