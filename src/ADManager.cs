using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads: readiness check and showing, with a callback only for a finished video.
/// </summary>
public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so it stays null until this component has woken, and a later instance replaces
    /// it.
    /// </summary>
    public static ADManager Inst;

    const string REWARDED_PLACEMENT = "rewardedVideo";

    void Awake()
    {
        Inst = this;
    }

    public void CheckRewardIsReady(Action ready, Action notReady)
    {
        // Exactly one of the two callbacks runs, synchronously, before this method returns.
        if (Advertisement.IsReady(REWARDED_PLACEMENT))
        {
            ready();
        }
        else
        {
            notReady();
        }
    }

    public void ShowRewardAD(Action finished)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = delegate (ShowResult result)
        {
            if (result == ShowResult.Finished)
            {
                finished();
            }
        };
        // The options are filled in first because Show may call resultCallback before it returns.
        Advertisement.Show(REWARDED_PLACEMENT, options);
    }
}
