// The engine-loaded components do their work when attached on the stand-in and run for some frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    const float Frame = 1f / 60;

    [Fact]
    public void FPSDisplayKeepsLogLinesAndDrawsSmoothedFrameTime()
    {
        TestScene.Start();
        FPSDisplay display = new GameObject("FPS").AddComponent<FPSDisplay>();
        List<string> kept = (List<string>)typeof(FPSDisplay).GetField("_log", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(display);
        Debug.LogError("boom");
        Debug.LogWarning("careful");
        Debug.Log("note");
        Assert.Equal(new[] { "[ERROR]boom\n", "note\n" }, kept);
        for (int i = 0; i < 50; i++)
        {
            Debug.Log("line " + i);
        }
        Assert.Equal(41, kept.Count);
        Assert.Equal("line 49\n", kept[40]);

        // Each frame moves the shown time 10% toward the frame time: 1/600 s after one frame, 1/60 s in the end.
        EngineLoop.Step(Frame);
        Assert.Contains("1.7 ms (600 fps)", GUI.Shown);
        Step(300);
        Assert.Contains("16.7 ms (60 fps)", GUI.Shown);
    }

    [Fact]
    public void UIViewportFitsTheCameraBetweenItsCornersEachFrame()
    {
        TestScene.Start();
        GameObject topLeft = new GameObject("TopLeft");
        GameObject bottomRight = new GameObject("BottomRight");
        topLeft.transform.position = new Vector3(-1f, 0.5f, 0f);
        bottomRight.transform.position = new Vector3(1f, -0.5f, 0f);
        Camera camera = new GameObject("Viewport").AddComponent<Camera>();
        UIViewport viewport = camera.gameObject.AddComponent<UIViewport>();
        viewport.topLeft = topLeft.transform;
        viewport.bottomRight = bottomRight.transform;
        EngineLoop.Step(Frame);

        // The UI camera (Camera.main) shows 1 unit as 360 of the 1280 x 720 pixels, centred.
        Assert.Same(GameObject.Find("UI Root/Camera").GetComponent<Camera>(), viewport.sourceCamera);
        Assert.True(new Rect(280f / 1280, 0.25f, 720f / 1280, 0.5f) == camera.rect);
        Assert.Equal(0.5f, camera.orthographicSize, 4);

        bottomRight.transform.position = new Vector3(1f, -1f, 0f);
        EngineLoop.Step(Frame);
        Assert.Equal(0.75f, camera.orthographicSize, 4);
    }

    [Fact]
    public void MoveAndRotateSamplesGoBackAndForth()
    {
        TestScene.Start();
        Transform moved = new GameObject("Move").AddComponent<MoveSample>().transform;
        Transform turned = new GameObject("Rotate").AddComponent<RotateSample>().transform;
        float farthest = 0f;
        float mostTurned = 0f;
        float movedBack = 1f;
        for (int frame = 1; frame <= 145; frame++)
        {
            EngineLoop.Step(Frame);
            farthest = Math.Max(farthest, moved.localPosition.x);
            mostTurned = Math.Max(mostTurned, turned.localRotation.x);
            if (frame == 127)
            {
                movedBack = moved.localPosition.x;
            }
        }

        // The tweens run from the second frame: 2 units along x (after 0.1 s) and a quarter turn about x (after
        // 0.4 s), each over 1 s, and back over the next; the move is back at frame 127, the turn at frame 145.
        Assert.InRange(farthest, 1.95f, 2f);
        Assert.InRange(mostTurned, 0.7f, 0.7072f);
        Assert.InRange(movedBack, -0.02f, 0.02f);
        Assert.InRange(turned.localRotation.x, -0.02f, 0.02f);
    }

    [Fact]
    public void SampleInfoDrawsCaptionAndButton()
    {
        TestScene.Start();
        new GameObject("Info").AddComponent<SampleInfo>();
        EngineLoop.Step(Frame);
        Assert.Contains(GUI.Shown, text => text.StartsWith("iTween can spin"));
        Assert.Contains("http://itween.pixelplacement.com", GUI.Shown);
    }

    static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Step(Frame);
        }
    }
}
