/// <summary>
/// Sample info.
/// This file contains a link and information text at the top of the screen
/// that can be seen when running the example scene that contains iTween Sample 
/// cubes. This file is not required by iTween.
/// </summary>
using UnityEngine;

/// <summary>
/// Draws the iTween demo caption; the button opens the library's site in the browser.
/// </summary>
public class SampleInfo : MonoBehaviour
{
    void OnGUI()
    {
        GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
        GUILayout.BeginHorizontal();
        GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
        if (GUILayout.Button("http://itween.pixelplacement.com"))
        {
            Application.OpenURL("http://itween.pixelplacement.com");
        }
        GUILayout.EndHorizontal();
    }
}
