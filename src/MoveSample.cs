/// <summary>
/// Move sample.
/// This sample moves a cube back and forth to the left and right indefinitely in a ping pong
/// type loop using the easeInOutExpo ease type with a 0.1 second delay before moving.
/// </summary>

using UnityEngine;

/// <summary>
/// Moves this object 2 units along x and back forever, starting after 0.1 seconds.
/// </summary>
public class MoveSample : MonoBehaviour
{
    void Start()
    {
        //Hint: You can also use an iTween Path for positional info by using the key "path" instead of "x"
        iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
    }
}
