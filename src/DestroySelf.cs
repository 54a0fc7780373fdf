/*
 * Counts frame time in LateUpdate and, once the timeout passes in PlayOnce mode, calls every
 * attached end event, detaches them and deactivates the game object. Handlers added through
 * AttachedEndEvent are also recorded in a list, so ClearEvents can remove exactly those from the
 * multicast delegate and nothing stays subscribed for the next activation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 讓這個obj消失
/// 第一版是用來消失 Particle的版本
/// 最大的精神主要是可以註冊事件 當時間到的時候 可以執行特定功能
/// TimeOut單位為秒
/// 最後會自己setActive false
/// </summary>
public class DestroySelf : MonoBehaviour {
    private float _TimeCount = 0;
    /// <summary>
    /// Seconds of accumulated frame time needed before firing; with 0.5 at 60 fps the timeout fires
    /// after about 30 frames.
    /// </summary>
    public float TimeOut = 0.5f;
    public SwitchSelf Switch =SwitchSelf.PlayOnce  ;
    public enum SwitchSelf
    {
        PlayOnce = 0,
        Loop
    }

    public delegate void DelDestorySelfEvent();

    List<DelDestorySelfEvent> EventsList;

    public DelDestorySelfEvent Delegate_DelEvents;
    // Use this for initialization
	void Awake () 
    {
        this.EventsList = new List<DelDestorySelfEvent>();
	}
	
	// Update is called once per frame
	void LateUpdate () 
    {
        // Loop mode skips the counter entirely, so the object only leaves through outside calls.
        if (Switch == SwitchSelf.PlayOnce)
        {
            this._TimeCount += Time.deltaTime;
            if (this._TimeCount > this.TimeOut)
            {
                // The counter is zeroed before deactivation so a reactivated object starts a fresh
                // countdown, and events are called before being cleared so each runs exactly once.
                _TimeCount = 0;

                this.CallEvents();
                this.ClearEvents();
                this.gameObject.SetActive (false);

            }
            
        }
	}

    public void ResetTime()
    {
        _TimeCount = 0;
    }

    //
    // Calls the attached events.
    //
    public void CallEvents()
    {
        if (Delegate_DelEvents  != null)
        {
            this.Delegate_DelEvents();
        }
    }


    //
    // Forget the handler we are assigned to.
    //
    public void ClearEvents()
    {
        for (int ii = 0; ii < EventsList.Count; ++ii)
        {
            if (EventsList[ii] != null)
            {
                // Only handlers recorded by AttachedEndEvent are removed; anything assigned
                // directly to Delegate_DelEvents stays attached.
                Delegate_DelEvents -= EventsList[ii];
            }
        }

        EventsList.Clear();
    }

    public void AttachedEndEvent(DelDestorySelfEvent ev)
    {
        this.Delegate_DelEvents += ev;
        this.EventsList.Add(ev);
    }
}
