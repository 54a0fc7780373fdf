/*
 * Drives the shared overlay panels on a singleton component: transfer plank, reward popup,
 * billboard message and loading screen. A panel opens by replaying every tweener except those on
 * objects named Top and Bot, then activating the panel. Closing plays only the Top and Bot
 * tweeners and waits a fixed delay through CorutineInstance. It then resets and disables those
 * tweeners and hides the panel. Awake must run before any call, because it sets Inst and finds
 * every panel by child path.
 */
using UnityEngine;

public class UI000_Common : MonoBehaviour
{
  /// <summary>
  /// Set in Awake, so if several instances exist, the last one to wake wins.
  /// </summary>
  public static UI000_Common Inst;
  
  //Common
  Transform TransferPlank;
  Transform RewardReceive;
  Transform BillboardObj;
  UITweener BillboardTop;
  UITweener BillboardBot;
  Transform LoadingObj;
  UITweener LoadingTop;
  UITweener LoadingBot;
  UISprite LoadingPenguinSprite;
  
  void Awake()
  {
    Inst = this;
    TransferPlank = transform.Find("TransferPlank");
    RewardReceive = transform.Find("Received");
    BillboardObj = transform.Find("Billboard");
    LoadingObj = transform.Find("Preloading");
    LoadingPenguinSprite = transform.Find("Preloading/Bot/Frame/Penguin").GetComponent<UISprite>();
  }

  public void OpenTransferPlank()
  {
    // This goes through Inst rather than this; the two are the same object while only one instance
    // exists.
    Inst.TransferPlank.gameObject.SetActive(true);
  }
  public void CloseTransferPlank()
  {
    Inst.TransferPlank.gameObject.SetActive(false);
  }

  public void OpenRewardReceive(string Icon, int Amount)
  {
    RewardReceive.Find("Top/Frame/Icon").GetComponent<UISprite>().spriteName = Icon;
    // The amount is shown with an x prefix, so 3 displays as "x3".
    RewardReceive.Find("Top/Frame/Label").GetComponent<UILabel>().text = "x" + Amount;

    UITweener[] Tweener = RewardReceive.GetComponentsInChildren<UITweener>();
    for (int i = 0; i < Tweener.Length; i++)
    {
      // Top and Bot tweeners are left alone on opening because the close sequence plays them.
      if(Tweener[i].transform.name == "Top" || Tweener[i].transform.name == "Bot")
      {
        continue;
      }
      Tweener[i].ResetToBeginning();
      Tweener[i].PlayForward();
    }
    RewardReceive.gameObject.SetActive(true);
  }
  public void CloseRewardReceive()
  {
    UITweener[] Tweener = RewardReceive.GetComponentsInChildren<UITweener>();
    for (int i = 0; i < Tweener.Length; i++)
    {
      if (Tweener[i].transform.name == "Top" || Tweener[i].transform.name == "Bot")
      {
        Tweener[i].ResetToBeginning();
        Tweener[i].PlayForward();
      }
    }
    
    // The 0.5 s wait lets the closing tween play before CloseRewardReceiveEnd hides the panel.
    CorutineInstance.Inst.TimeWaitEventStart(null, 0.5f, CloseRewardReceiveEnd);
  }
  public void CloseRewardReceiveEnd()
  {
    UITweener[] Tweener = RewardReceive.GetComponentsInChildren<UITweener>();
    for (int i = 0; i < Tweener.Length; i++)
    {
      if (Tweener[i].transform.name == "Top" || Tweener[i].transform.name == "Bot")
      {
        Tweener[i].ResetToBeginning();
        // Disabling after the reset keeps the Top and Bot tweeners at their start pose until the
        // next close plays them.
        Tweener[i].enabled = false;
      }
    }
    RewardReceive.gameObject.SetActive(false);
  }

  public void OpenBillBoard(string msg)
  {
    // The pop sound plays before the message text is set and the tweens start.
    SoundManager.Inst.PlaySFX("Sound/SFX/sfx_pop ui");
    BillboardObj.Find("Bot/Frame/Label").GetComponent<UILabel>().text = msg;

    UITweener[] Tweener = BillboardObj.GetComponentsInChildren<UITweener>();
    
    for (int i = 0; i < Tweener.Length; i++)
    {
      if (Tweener[i].transform.name == "Top" || Tweener[i].transform.name == "Bot")
      {
        continue;
      }
      Tweener[i].ResetToBeginning();
      Tweener[i].PlayForward();
    }
    BillboardObj.gameObject.SetActive(true);
  }
  public void CloseBillBoard()
  {
    UITweener[] Tweener = BillboardObj.GetComponentsInChildren<UITweener>();
    for (int i = 0; i < Tweener.Length; i++)
    {
      if (Tweener[i].transform.name == "Top" || Tweener[i].transform.name == "Bot")
      {
        Tweener[i].ResetToBeginning();
        Tweener[i].PlayForward();
      }
    }

    // The billboard waits only 0.3 s, while the reward and loading panels wait 0.5 s.
    CorutineInstance.Inst.TimeWaitEventStart(null, 0.3f, CloseBillBoardEnd);
  }
  public void CloseBillBoardEnd()
  {
    UITweener[] Tweener = BillboardObj.GetComponentsInChildren<UITweener>();
    for (int i = 0; i < Tweener.Length; i++)
    {
      if (Tweener[i].transform.name == "Top" || Tweener[i].transform.name == "Bot")
      {
        Tweener[i].ResetToBeginning();
        Tweener[i].enabled = false;
      }
    }
    
    BillboardObj.gameObject.SetActive(false);
  }

  public void OpenLoading()
  {
    UITweener[] Tweener = LoadingObj.GetComponentsInChildren<UITweener>();
    for (int i = 0; i < Tweener.Length; i++)
    {
      if (Tweener[i].transform.name == "Top" || Tweener[i].transform.name == "Bot")
      {
        continue;
      }
      Tweener[i].ResetToBeginning();
      Tweener[i].PlayForward();
    }
    LoadingObj.gameObject.SetActive(true);
  }
  public void CloseLoading()
  {
    UITweener[] Tweener = LoadingObj.GetComponentsInChildren<UITweener>();
    for (int i = 0; i < Tweener.Length; i++)
    {
      if (Tweener[i].transform.name == "Top" || Tweener[i].transform.name == "Bot")
      {
        Tweener[i].ResetToBeginning();
        Tweener[i].PlayForward();
      }
    }

    // Same close sequence as the reward popup; CloseLoadingObjEnd hides the loading panel after
    // 0.5 s.
    CorutineInstance.Inst.TimeWaitEventStart(null, 0.5f, CloseLoadingObjEnd);
  }
  public void CloseLoadingObjEnd()
  {
    UITweener[] Tweener = LoadingObj.GetComponentsInChildren<UITweener>();
    for (int i = 0; i < Tweener.Length; i++)
    {
      if (Tweener[i].transform.name == "Top" || Tweener[i].transform.name == "Bot")
      {
        Tweener[i].ResetToBeginning();
        Tweener[i].enabled = false;
      }
    }
    LoadingObj.gameObject.SetActive(false);
  }
}
