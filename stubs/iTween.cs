// Stand-in for the iTween library: Hash, MoveTo, MoveBy and RotateBy as linear motions run in Update (delay, pingPong loop, oncomplete message).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only linear exists here and Launch never reads an "easetype" entry, so every motion is
    /// linear. iTween's own default ease is easeOutExpo.
    /// </summary>
    public enum EaseType
    {
        linear
    }

    enum Motion
    {
        MoveTo,
        MoveBy,
        RotateBy
    }

    Motion motion;
    Vector3[] path;
    Vector3 amount;
    float time;
    float delay;
    bool pingPong;
    float elapsed;
    bool started;
    Vector3 startPosition;
    Quaternion startRotation;
    string onComplete;
    GameObject onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>Moves along "path" (world points) or to "position" over "time".</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Motion.MoveTo);
        if (args.Contains("path"))
        {
            tween.path = (Vector3[])args["path"];
        }
        else
        {
            tween.path = new Vector3[] { target.transform.position, (Vector3)args["position"] };
        }
    }

    /// <summary>Moves by "x", "y", "z" over "time".</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Motion.MoveBy);
    }

    /// <summary>Turns by "x", "y", "z" fractions of a full turn over "time".</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Motion.RotateBy);
    }

    static iTween Launch(GameObject target, Hashtable args, Motion motion)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.motion = motion;
        tween.amount = new Vector3(Read(args, "x", 0f), Read(args, "y", 0f), Read(args, "z", 0f));
        tween.time = Read(args, "time", 1f);
        tween.delay = Read(args, "delay", 0f);
        tween.pingPong = string.Equals(Convert.ToString(args["looptype"]), "pingPong", StringComparison.OrdinalIgnoreCase);
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        return tween;
    }

    static float Read(Hashtable args, string key, float defaultValue)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : defaultValue;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!started)
        {
            started = true;
            startPosition = transform.localPosition;
            startRotation = transform.localRotation;
        }

        float run = elapsed - delay;
        float progress;
        if (pingPong)
        {
            int leg = (int)(run / time);
            float part = run / time - leg;
            progress = leg % 2 == 0 ? part : 1f - part;
        }
        else
        {
            progress = Mathf.Clamp(run / time, 0f, 1f);
        }
        Apply(progress);

        if (!pingPong && run >= time)
        {
            Destroy(this);
            if (onComplete != null)
            {
                foreach (Component component in onCompleteTarget.Components.ToArray())
                {
                    EngineLoop.Send(component, onComplete);
                }
            }
        }
    }

    void Apply(float progress)
    {
        if (motion == Motion.MoveTo)
        {
            transform.position = PathPoint(progress);
        }
        else if (motion == Motion.MoveBy)
        {
            // The amount is added along the parent's axes. iTween's MoveBy works in the object's
            // own space by default, so a turned object moves differently there.
            transform.localPosition = startPosition + amount * progress;
        }
        else
        {
            Vector3 turn = amount * (360f * progress);
            transform.localRotation = startRotation * Quaternion.Euler(turn.x, turn.y, turn.z);
        }
    }

    /// <summary>The point at the given share of the path's length, straight between the points.</summary>
    Vector3 PathPoint(float progress)
    {
        float length = 0f;
        for (int i = 1; i < path.Length; i++)
        {
            length += Vector3.Distance(path[i - 1], path[i]);
        }
        float left = length * progress;
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (segment > 0f && left <= segment)
            {
                // iTween itself bends a path of several points into a smooth curve.
                return path[i - 1] + (path[i] - path[i - 1]) * (left / segment);
            }
            left -= segment;
        }
        return path[path.Length - 1];
    }
}
