/*
 * Places, shows and moves a particle object. The path-based methods fill the shared path list with
 * two or three points and pass it to iTween.MoveTo as a linear move lasting a base time times
 * MoveTime. PlayCurve and both PlayLine overloads name Complete as iTween's completion message,
 * and Complete runs the callback stored by the three-argument PlayLine once. PlayNormal can hand
 * end events to the attached DestroySelf.
 */
using System.Collections.Generic;
using UnityEngine;

public class FXMotion : MonoBehaviour
{
    /// <summary>
    /// Shared by every move and cleared first, so points from an earlier move are dropped.
    /// </summary>
    private List<Vector3> path = new List<Vector3>();

    /// <summary>
    /// Scales every iTween duration; at 1.0 the base moves take 0.4 s and the three-argument
    /// PlayLine takes 1 s.
    /// </summary>
    public float MoveTime = 1.0f;

    /// <summary>
    /// Called once when the current line motion ends.
    /// </summary>
    private EventDelegate.Callback completeCallback;

    public FXMotion()
    {
    }

    /// <summary>
    /// Init a Directional Particle
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="speed"></param>
    public void InitDirectional(Vector3 pos, Quaternion rot, float speed)
    {
        transform.position = pos;
        transform.rotation = rot;
        gameObject.SetActive(true);
        // Translate works in local space, so after the rotation the object steps one unit along
        // its own up axis.
        transform.Translate(0, 1, 0);

        // Gives the object five seconds before DestroySelf ends it, and restarts that count on
        // each call.
        GetComponent<DestroySelf>().TimeOut = 5f;
        GetComponent<DestroySelf>().ResetTime();
    }

    public void InitDirDis(Vector3 from, Vector3 to)
    {
        transform.position = from;
        gameObject.SetActive(true);
        path.Clear();
        path.Add(from);
        path.Add(to);
        float speedBase = 0.4f;
        iTween.MoveTo(gameObject, iTween.Hash("path", path.ToArray(), "time", speedBase * MoveTime, "orienttopath", false, "looktime", 0.0f, "easetype", iTween.EaseType.linear));
    }

    public void PlayCurve(Vector3 from, Vector3 to)
    {
        transform.position = from;
        path.Clear();
        path.Add(from);

        // The bend point lies 1/2.3 (about 43%) of the way to the target; for example, 23 units
        // apart puts it 10 units along, before a random lift of -0.5 to 3 and a sideways shift of
        // -3 to 3.
        Vector3 midVector = Vector3.MoveTowards(from, to, Vector3.Distance(from, to) / 2.3f);
        midVector.Set(midVector.x, midVector.y + Random.Range(-0.5f, 3f), midVector.z + Random.Range(-3f, 3f));
        path.Add(midVector);

        path.Add(to);

        gameObject.SetActive(true);
        float speedBase = 0.4f;
        iTween.MoveTo(gameObject, iTween.Hash("path", path.ToArray(), "time", speedBase * MoveTime, "orienttopath", false, "looktime", 0.0f,
             "easetype", iTween.EaseType.linear, "oncomplete", "Complete", "oncompletetarget", gameObject));
    }

    public void PlayLine(Transform from, Transform to)
    {
        transform.position = from.position;

        gameObject.SetActive(true);
        path.Clear();
        path.Add(from.position);
        path.Add(to.position);
        float speedBase = 0.4f;
        iTween.MoveTo(gameObject, iTween.Hash("path", path.ToArray(), "time", speedBase * MoveTime, "orienttopath", false, "looktime", 0.0f,
             "easetype", iTween.EaseType.linear, "oncomplete", "Complete", "oncompletetarget", gameObject));
    }
    public void PlayLine(Transform from, Transform to, EventDelegate.Callback ev)
    {
        transform.position = from.position;
        gameObject.SetActive(true);
        path.Clear();
        path.Add(from.position);
        transform.LookAt(to);
        completeCallback = ev;
        // The target keeps the start height, so the motion stays flat; ev is called at its end.
        path.Add(new Vector3(to.position.x, from.position.y, to.position.z));

        float speedBase = 1f;
        iTween.MoveTo(gameObject, iTween.Hash("path", path.ToArray(), "time", speedBase * MoveTime, "orienttopath", false, "looktime", 0.0f,
             "easetype", iTween.EaseType.linear, "oncomplete", "Complete", "oncompletetarget", gameObject));
    }

    void Complete()
    {
        // The field is cleared before the call, so a callback that starts a new PlayLine with its
        // own callback keeps that new one.
        EventDelegate.Callback callback = completeCallback;
        completeCallback = null;
        if (callback != null)
        {
            callback();
        }
    }

    public void PlayNormal(Vector3 pos)
    {
        transform.position = pos;
        gameObject.SetActive(true);
    }
    public void PlayNormal(Vector3 pos, List<DestroySelf.DelDestorySelfEvent> ev)
    {
        transform.position = pos;
        gameObject.SetActive(true);
        DestroySelf self = GetComponent<DestroySelf>();
        // Earlier handlers are dropped so that only ev's handlers run when DestroySelf ends.
        self.ClearEvents();
        for (int i = 0; i < ev.Count; i++)
        {
            self.AttachedEndEvent(ev[i]);
        }
    }
}
