/*
 * Runs the game's title screen: a carousel of penguins to pick from, item and energy counters, and
 * four slide-in panels for the store, options, achievements and a how-to-play guide. Everything
 * reads from and writes to the shared GameMain.saveData, and lasting changes are persisted with
 * GameMain.Inst.Save. Awake clones one carousel entry per penguin and then calls Init, which
 * rebuilds the screen from saved data. Each panel follows one cycle: an Open method fills and
 * activates it, a Close method plays its Top and Bot tweens, and a matching End method rewinds
 * tweens, destroys generated rows and hides it. Starting a run, buying, and watching ads go
 * through other managers, whose callbacks refresh the counters here.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using Stores;
using UnityEngine.Purchasing;

public class UI001_Login : AbstractUI {
	/// <summary>
	/// Set in Awake to the instance that awoke last; other code reaches this screen through it.
	/// </summary>
	public static UI001_Login Inst;

	UIGrid PenguinGrid;
	UICenterOnChild CenterOnChild;
	/// <summary>
	/// One clone per penguin in GameMain.Inst.PenguinCollection, in the same order, each named by
	/// its index ("0", "1", ...), so list position i is penguin i in the collection and in
	/// saveData.PenguinOpenList.
	/// </summary>
	List<Transform> PenguinTrans = new List<Transform>();
	/// <summary>
	/// Template object that Awake clones once per penguin.
	/// </summary>
	Transform PenguinInstCopy;
	UILabel DoubleFishLabel;
	UILabel BroomLabel;
	UILabel WhistleLabel;
	UILabel BestScoreLabel;
	UILabel HeartAmountLabel;
	UILabel HeartTimeLabel;
	UILabel VersionLabel;

	Transform ADTrans;

	Transform StoreObj;
	UITweener StoreTop, StoreBot;
	GameObject StoreBoardInst;
	UIGrid StoreBoardGrid;

	Transform OptionObj;
	UITweener OptionTop, OptionBot;

	Transform AchievementObj;
	UITweener AchievementTop, AchievementBot;
	GameObject AchievementBoardInst;
	UIGrid AchievementBoardGrid;

	Transform HowToPlayObj;
	UITweener HowToPlayTop, HowToPlayBot;
	UITexture HowToPlayTexture;
	UILabel HowToPlayLabel;
	/// <summary>
	/// Current how-to-play page, from 0 to 6; pages 0 to 5 have textures How_00 to How_05, and 6
	/// means the start button on the last page was pressed.
	/// </summary>
	int HowToPlayIndex;

	void Awake() {
		Inst = this;

		// Every lookup here uses a fixed hierarchy path, so renaming a child in the prefab makes
		// Find return null and the chained GetComponent throw.
		PenguinInstCopy = transform.Find("PenguinInst");
		PenguinGrid = transform.Find("PenguinPanel/Scroll View/UIGrid").GetComponent<UIGrid>();
		CenterOnChild = transform.Find("PenguinPanel/Scroll View/UIGrid").GetComponent<UICenterOnChild>();
		DoubleFishLabel = transform.Find("Top/Fish/Label").GetComponent<UILabel>();
		BroomLabel = transform.Find("Top/Broom/Label").GetComponent<UILabel>();
		WhistleLabel = transform.Find("Top/Whistle/Label").GetComponent<UILabel>();
		HeartAmountLabel = transform.Find("Top/Heart/Label").GetComponent<UILabel>();
		HeartTimeLabel = transform.Find("Top/Heart/Time").GetComponent<UILabel>();
		BestScoreLabel = transform.Find("Score/Label").GetComponent<UILabel>();
		VersionLabel = transform.Find("Bot/Version/Label").GetComponent<UILabel>();

		ADTrans = transform.Find("Top/Ad");

		StoreObj = transform.Find("StoreContent");
		StoreTop = transform.Find("StoreContent/Top").GetComponent<TweenPosition>();
		StoreBot = transform.Find("StoreContent/Bot").GetComponent<TweenPosition>();
		StoreBoardInst = transform.Find("StoreContent/Bot/BoardInst").gameObject;
		StoreBoardGrid = transform.Find("StoreContent/Bot/Objects/UIGrid").GetComponent<UIGrid>();

		OptionObj = transform.Find("OptionsContent");
		OptionTop = transform.Find("OptionsContent/Top").GetComponent<TweenPosition>();
		OptionBot = transform.Find("OptionsContent/Bot").GetComponent<TweenPosition>();

		AchievementObj = transform.Find("AchieveContent");
		AchievementTop = transform.Find("AchieveContent/Top").GetComponent<TweenPosition>();
		AchievementBot = transform.Find("AchieveContent/Bot").GetComponent<TweenPosition>();
		AchievementBoardInst = transform.Find("AchieveContent/Bot/BoardInst").gameObject;
		AchievementBoardGrid = transform.Find("AchieveContent/Bot/Objects/UIGrid").GetComponent<UIGrid>();

		HowToPlayObj = transform.Find("HowToPlayContent");
		HowToPlayTop = transform.Find("HowToPlayContent/Top").GetComponent<TweenPosition>();
		HowToPlayBot = transform.Find("HowToPlayContent/Bot").GetComponent<TweenPosition>();
		HowToPlayTexture = transform.Find("HowToPlayContent/Bot/Objects/Texture").GetComponent<UITexture>();
		HowToPlayLabel = transform.Find("HowToPlayContent/Bot/Objects/Button/Label").GetComponent<UILabel>();

		// Clones are named by index because PenguinRightClick and PenguinLeftClick compare names
		// against the first and last entries.
		for (int i = 0; i < GameMain.Inst.PenguinCollection.Count; i++) {
			Transform ins = Instantiate(PenguinInstCopy);
			PenguinGrid.AddChild(ins);
			ins.name = i.ToString();
			PenguinTrans.Add(ins);
		}

		// Init runs only after the carousel exists, since ReviewPenguin walks PenguinTrans.
		Init();
	}

	public override void Init() {
		UI000_Common.Inst.CloseTransferPlank();

		ResetAllAnimation();

		ReviewPenguin();

		DoubleFishLabel.text = GameMain.saveData.DoubleFish.ToString();
		BroomLabel.text = GameMain.saveData.Broom.ToString();
		WhistleLabel.text = GameMain.saveData.Whistle.ToString();
		BestScoreLabel.text = GameMain.saveData.HighScore.ToString();
		HeartAmountLabel.text = GameMain.saveData.Energy.ToString();
		VersionLabel.text = Application.version;

		if (GameMain.saveData.BGMState == true) {
			OptionObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
			OptionObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
		} else {
			OptionObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
			OptionObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
		}
		if (GameMain.saveData.SFXState == true) {
			OptionObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
			OptionObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
		} else {
			OptionObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
			OptionObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
		}
		// Pushes the saved audio choices to SoundManager so the actual mute state matches the
		// option labels colored just above.
		SoundManager.Inst.BGMState(GameMain.saveData.BGMState);
		SoundManager.Inst.SFXState(GameMain.saveData.SFXState);

		// The answer comes back through RewardLoadComplete or RewardLoadFault, which show or hide
		// the ad button.
		ADManager.Inst.CheckRewardIsReady(RewardLoadComplete, RewardLoadFault);
	}

	/// <summary>
	/// Reapplies each penguin's atlas, plank, name and tint from data; it is also called after an
	/// achievement unlocks a penguin, so the new one stops showing dark.
	/// </summary>
	void ReviewPenguin() {
		for (int i = 0; i < PenguinTrans.Count; i++) {
			PenguinTrans[i].transform.Find("Penguin").GetComponentInChildren<UISprite>().atlas = GameMain.Inst.PenguinCollection[i].TakeData().AnimationAtlas;
			// Plank sprites and name strings are numbered from fixed bases offset by the index:
			// penguin 0 gets "plank_17" and table string 4005, penguin 2 gets "plank_19" and 4007.
			PenguinTrans[i].transform.Find("Plank").GetComponent<UISprite>().spriteName = "plank_" + (17 + i).ToString();
			PenguinTrans[i].transform.Find("Name").GetComponent<UILabel>().text = DataTableManager.GetTableString((uint)(4005 + i));
			// Locked penguins are tinted black, so they appear as silhouettes.
			if (GameMain.saveData.PenguinOpenList[i] == true) {
				PenguinTrans[i].transform.Find("Penguin").GetComponentInChildren<UISprite>().color = CommonConst.COLOR_FOR_WHITE;
			} else {
				PenguinTrans[i].transform.Find("Penguin").GetComponentInChildren<UISprite>().color = CommonConst.COLOR_FOR_BLACK;
			}
		}
	}

	/// <summary>
	/// Hides the four panels and restarts the screen's own entrance tweens; tweens whose direct
	/// parent is one of the panel objects are rewound and disabled instead of played.
	/// </summary>
	void ResetAllAnimation() {
		StoreObj.gameObject.SetActive(false);
		OptionObj.gameObject.SetActive(false);
		AchievementObj.gameObject.SetActive(false);
		HowToPlayObj.gameObject.SetActive(false);
		UITweener[] anim = transform.GetComponentsInChildren<UITweener>();
		for (int i = 0; i < anim.Length; i++) {
			if (anim[i].transform.parent.name == "HowToPlayContent" || anim[i].transform.parent.name == "AchieveContent" || anim[i].transform.parent.name == "HowToPlayContent" || anim[i].transform.parent.name == "OptionsContent") {
				anim[i].ResetToBeginning();
				anim[i].enabled = false;
			} else {
				anim[i].ResetToBeginning();
				anim[i].PlayForward();
			}
		}
	}

	public void PenguinRightClick() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_chose penguin");
		int targetIndex = 0;

		// Already at the last penguin: the carousel does not wrap around, so nothing moves.
		if (CenterOnChild.centeredObject.name == PenguinTrans[(PenguinTrans.Count - 1)].name) {
			return;
		}
		// IndexOf matches the transform itself, giving the list position of the centered entry.
		targetIndex = PenguinTrans.IndexOf(CenterOnChild.centeredObject.transform);
		CenterOnChild.CenterOn(PenguinTrans[targetIndex + 1]);
	}

	public void PenguinLeftClick() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_chose penguin");
		int targetIndex = 0;
		if (CenterOnChild.centeredObject.name == PenguinTrans[0].name) {
			return;
		}
		targetIndex = PenguinTrans.IndexOf(CenterOnChild.centeredObject.transform);
		// The early return above keeps targetIndex at 1 or more here, so the index never drops
		// below 0.
		CenterOnChild.CenterOn(PenguinTrans[targetIndex - 1]);
	}

	public void ClickToStart() {
		// Starting is ignored while the UI is still loading.
		if (GameMain.Inst.GameState == EnumState.enumGameState.Init) {
			return;
		}

		// The chosen penguin is whichever entry the carousel currently has centered.
		int ObjIndex = PenguinTrans.IndexOf(CenterOnChild.centeredObject.transform);
		// Checks run in this order: with no energy, string 4018 is shown even if the penguin is
		// also locked; only with energy left does a locked penguin show 4019.
		if (GameMain.saveData.Energy <= 0) {
			UI000_Common.Inst.OpenBillBoard(DataTableManager.GetTableString(4018));
		} else if (GameMain.saveData.PenguinOpenList[ObjIndex] == false) {
			UI000_Common.Inst.OpenBillBoard(DataTableManager.GetTableString(4019));
		} else {
			UI000_Common.Inst.OpenTransferPlank();
			ParticlePool.Inst.LoadParticle(23).gameObject.SetActive(true);
			SoundManager.Inst.PlaySFX("Sound/SFX/sfx_p0023");
			// The battle screen opens and one energy is deducted only when this delayed callback
			// runs, not at the moment of the press.
			CorutineInstance.Inst.TimeWaitEventStart(null, 2, () => {
				GameMain.Inst.ShowUI(EnumState.UIMember.UI003_Battle);
				GameMain.Inst._UI004_BattleBg.SetActive(true);
				GameMain.Inst.EnergyMinus(1);
				BattleMain.Inst.StartGame(GameMain.Inst.TakeBattleData(ObjIndex));
			});

		}
	}

	/// <summary>
	/// Builds one row per entry in GameMain.Inst.ShopData each time the store opens; CloseSotreEnd
	/// destroys them, so rows do not pile up across openings.
	/// </summary>
	public void OpenStore() {

		int index = 0;
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		// A status of 0 is treated as offline: the store stays closed and string 4020 is shown.
		// The same check guards IAPBuy and ADView.
		if (DBControlManager.ConnectionStatus() == 0) {
			UI000_Common.Inst.OpenBillBoard(DataTableManager.GetTableString(4020));
			return;
		}
		// Scrolling and each row's collider stay off while the panel animates in; StoreTweenEnd
		// turns them back on.
		StoreObj.Find("Bot/Objects").GetComponent<UIScrollView>().enabled = false;
		for (int i = 0; i < GameMain.Inst.ShopData.Count; i++) {
			// index counts from 1, so the first row gets the dark blue background, the second
			// light blue, and so on alternating.
			index++;
			GameObject ins = NGUITools.AddChild(StoreBoardGrid.gameObject, StoreBoardInst);
            ins.GetComponent<BoxCollider>().enabled = false;
			ShopSlotData data = GameMain.Inst.ShopData[i];
			// Each row is named by its product ID.
			ins.name = data.ProductID;
			UILabel Name = ins.transform.Find("Name").GetComponent<UILabel>();
			UILabel Description = ins.transform.Find("Description").GetComponent<UILabel>();
			UILabel Price = ins.transform.Find("Price").GetComponent<UILabel>();
			UISprite Bg = ins.transform.Find("Bg").GetComponent<UISprite>();
			if (index % 2 == 0) {
				Bg.color = CommonConst.COLOR_FOR_ACHIEVEMENT_BOARD_LIGHTBLUE;
			} else {
				Bg.color = CommonConst.COLOR_FOR_ACHIEVEMENT_BOARD_DARKBLUE;
			}

			Name.text = DataTableManager.GetTableString(data.NameID);
			Description.text = DataTableManager.GetTableString(data.Description);
			// Prices come localized from IAPManager; a null price leaves the label empty, and when
			// IAPManager.Inst is null the label keeps its template text.
			if (IAPManager.Inst != null) {
				if (IAPManager.Inst.GetlocalizedPrice(data.ProductID) != null) {
					Price.text = IAPManager.Inst.GetlocalizedPrice(data.ProductID);
				} else {
					Price.text = string.Empty;
				}
			}

		}
		StoreObj.gameObject.SetActive(true);
		// repositionNow asks the grid to lay out the newly added rows.
		StoreBoardGrid.repositionNow = true;
	}

	public void StoreTweenEnd() {
		for (int i = 0; i < StoreBoardGrid.transform.childCount; i++) {
			StoreBoardGrid.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		StoreObj.Find("Bot/Objects").GetComponent<UIScrollView>().enabled = true;
	}


	public void CloseSotre() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		StoreTop.PlayForward();
		StoreBot.PlayForward();
	}

	public void CloseSotreEnd() {
		// Tweens are rewound before the panel is deactivated, since GetComponentsInChildren
		// without includeInactive skips inactive objects.
		UITweener[] anim = StoreObj.GetComponentsInChildren<UITweener>();
		for (int i = 0; i < anim.Length; i++) {
			if (anim[i].transform.parent.name == "StoreContent") {
				anim[i].ResetToBeginning();
				anim[i].enabled = false;
			} else {
				anim[i].ResetToBeginning();
				anim[i].PlayForward();
			}
		}
		for (int i = 0; i < StoreBoardGrid.transform.childCount; i++) {
			// Destroy takes effect at the end of the frame, so childCount stays the same while
			// this loop runs and every row is reached.
			Destroy(StoreBoardGrid.transform.GetChild(i).gameObject);
		}
		// Resetting the clip offset and position and removing any SpringPanel left by scrolling
		// makes the next opening start at the top of the list.
		StoreObj.Find("Bot/Objects").GetComponent<UIPanel>().clipOffset = Vector2.zero;
		StoreObj.Find("Bot/Objects").localPosition = Vector3.zero;
		Destroy(StoreObj.Find("Bot/Objects").GetComponent<SpringPanel>());
		StoreObj.gameObject.SetActive(false);
	}

	//IAP初始化 - 成功 
	public void IAPInitComplete() {
		// Clearing the callback field means it cannot invoke this method again through that field.
		IAPManager.Inst.onIAPInitComplete = null;
	}

	//IAP初始化 - 失敗
	public void IAPInitFailed() {
		UI000_Common.Inst.OpenBillBoard("商店初始化失敗");
	}

	public void IAPBuy(string ProduceID) {
		if (DBControlManager.ConnectionStatus() == 0) {
			UI000_Common.Inst.OpenBillBoard(DataTableManager.GetTableString(4020));
			return;
		}
		// The loading overlay stays up until BuyIAPComplete or BuyIAPFailed closes it.
		UI000_Common.Inst.OpenLoading();
		IAPManager.Inst.StoreIAPDoing(ProduceID, BuyIAPComplete, BuyIAPFailed);

	}
	void BuyIAPComplete() {
		UI000_Common.Inst.CloseLoading();
		// The purchase result is read back from saveData, so the four counters show the new
		// totals.
		DoubleFishLabel.text = GameMain.saveData.DoubleFish.ToString();
		BroomLabel.text = GameMain.saveData.Broom.ToString();
		WhistleLabel.text = GameMain.saveData.Whistle.ToString();
		HeartAmountLabel.text = GameMain.saveData.Energy.ToString();

	}
	void BuyIAPFailed() {
		UI000_Common.Inst.CloseLoading();
	}


	/// <summary>
	/// Recolors the ON and OFF labels from saved state before showing the panel: dark blue marks
	/// the active choice, light blue the other.
	/// </summary>
	public void OpenOption() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		if (GameMain.saveData.BGMState == true) {
			OptionObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
			OptionObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
		} else {
			OptionObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
			OptionObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
		}
		if (GameMain.saveData.SFXState == true) {
			OptionObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
			OptionObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
		} else {
			OptionObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
			OptionObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
		}
		OptionObj.gameObject.SetActive(true);
	}

	public void CloseOption() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		OptionTop.PlayForward();
		OptionBot.PlayForward();
	}

	public void CloseOptionEnd() {
		UITweener[] anim = OptionObj.GetComponentsInChildren<UITweener>();
		for (int i = 0; i < anim.Length; i++) {
			if (anim[i].transform.parent.name == "OptionsContent") {
				anim[i].ResetToBeginning();
				anim[i].enabled = false;
			} else {
				anim[i].ResetToBeginning();
				anim[i].PlayForward();
			}
		}
		OptionObj.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each of the four toggles sets the saved flag, applies it to SoundManager, recolors the pair
	/// of labels, and saves at once.
	/// </summary>
	public void OpenBGM() {
		GameMain.saveData.BGMState = true;
		SoundManager.Inst.BGMState(GameMain.saveData.BGMState);
		OptionObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
		OptionObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
		GameMain.Inst.Save();
	}

	public void CloseBGM() {
		GameMain.saveData.BGMState = false;
		SoundManager.Inst.BGMState(GameMain.saveData.BGMState);
		OptionObj.Find("Bot/Objects/BGM/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
		OptionObj.Find("Bot/Objects/BGM/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
		GameMain.Inst.Save();
	}

	public void OpenSound() {
		GameMain.saveData.SFXState = true;
		SoundManager.Inst.SFXState(GameMain.saveData.SFXState);
		OptionObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
		OptionObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
		GameMain.Inst.Save();
	}

	public void CloseSound() {
		GameMain.saveData.SFXState = false;
		SoundManager.Inst.SFXState(GameMain.saveData.SFXState);

		OptionObj.Find("Bot/Objects/Sound/ON").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_LIGHTBLUE;
		OptionObj.Find("Bot/Objects/Sound/OFF").GetComponent<UILabel>().color = CommonConst.COLOR_FOR_DARKBLUE;
		GameMain.Inst.Save();
	}

	public void OpenFanPage() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		Application.OpenURL("https://fanpage.example/");
	}

	/// <summary>
	/// Rebuilds the achievement list from the data table on every opening, recording any newly
	/// reached achievements along the way; CloseAchievementEnd destroys the rows.
	/// </summary>
	public void OpenAchievement() {
		int CompleteIndex = 0;
		int UnComplete = 0;

		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		int amount = DataTableManager.GetAchievementAmount();
		AchievementObj.Find("Bot/Objects").GetComponent<UIScrollView>().enabled = false;
		// Achievements are looked up by ID from 1 through GetAchievementAmount.
		for (int i = 1; i <= amount; i++) {
			GameObject ins = NGUITools.AddChild(AchievementBoardGrid.gameObject, AchievementBoardInst);
            ins.GetComponent<BoxCollider>().enabled = false;
			AchievementData data = DataTableManager.GetAchievementData((uint)i);

			// Progress reached since the last visit is recorded here: the ID goes into
			// AchievementCompleteList and an unclaimed false into AchievementRewardState at the
			// same position. The two lists stay parallel, which the IndexOf lookups below and in
			// TakeAchievementReward rely on.
			if (CheckAchievementComplete(data) == true && GameMain.saveData.AchievementCompleteList.Contains(data.ID) == false) {
				GameMain.saveData.AchievementCompleteList.Add(data.ID);
				GameMain.saveData.AchievementRewardState.Add(false);
				GameMain.Inst.Save();
			}
			// The row is named by the achievement ID so TakeAchievementReward can parse it back.
			ins.name = data.ID.ToString();
			UILabel Complete = ins.transform.Find("Complete").GetComponent<UILabel>();
			UILabel Name = ins.transform.Find("Name").GetComponent<UILabel>();
			UILabel Despcription = ins.transform.Find("Description").GetComponent<UILabel>();
			UISprite Present = ins.transform.Find("Present").GetComponent<UISprite>();
			UISprite Bg = ins.transform.Find("Bg").GetComponent<UISprite>();
			Transform Bar = ins.transform.Find("Bar");
			UILabel BarLabel = ins.transform.Find("Bar/Label").GetComponent<UILabel>();
			UISprite BarFiilAmount = ins.transform.Find("Bar/Bar_Mid").GetComponent<UISprite>();
			Transform PresentButton = ins.transform.Find("Present");

			Name.text = DataTableManager.GetTableString(data.Name);
			Despcription.text = DataTableManager.GetTableString(data.Descript);
			// Completed and uncompleted rows keep separate counters, so each group alternates its
			// own pair of background shades, starting with the dark one.
			if (GameMain.saveData.AchievementCompleteList.Contains(data.ID)) {
				CompleteIndex++;
				if (CompleteIndex % 2 == 0) {
					Bg.color = CommonConst.COLOR_FOR_ACHIEVEMENT_BOARD_LIGHTYELLOW;
				} else {
					Bg.color = CommonConst.COLOR_FOR_ACHIEVEMENT_BOARD_DARKYELLOW;
				}
				Complete.color = CommonConst.COLOR_FOR_ACHIEVEMENT_BLUE;
				Complete.effectColor = CommonConst.COLOR_FOR_ACHIEVEMENT_BLUE;
				Complete.text = "Complete";
				Bar.gameObject.SetActive(false);
				PresentButton.gameObject.SetActive(true);

				// icon_28 marks a reward already claimed, icon_27 one still to claim.
				if (GameMain.saveData.AchievementRewardState[GameMain.saveData.AchievementCompleteList.IndexOf(data.ID)] == true) {
					Present.spriteName = "icon_28";
				} else {
					Present.spriteName = "icon_27";
				}
			} else {
				Bar.gameObject.SetActive(true);
				PresentButton.gameObject.SetActive(false);
				UnComplete++;
				if (UnComplete % 2 == 0) {
					Bg.color = CommonConst.COLOR_FOR_ACHIEVEMENT_BOARD_LIGHTBLUE;
				} else {
					Bg.color = CommonConst.COLOR_FOR_ACHIEVEMENT_BOARD_DARKBLUE;
				}
				Complete.color = CommonConst.COLOR_FOR_ACHIEVEMENT_RED;
				Complete.effectColor = CommonConst.COLOR_FOR_ACHIEVEMENT_RED;
				Complete.text = "UnAchievement";
				Present.spriteName = "icon_27";
				// The bar shows the tracked stat against Request: a high score of 500 with Request
				// 2000 gives a fill of 0.25.
				if (data.Type == EnumState.enumAchievementFlag.HighScore) {
					BarLabel.text = GameMain.saveData.HighScore.ToString();
					BarFiilAmount.fillAmount = (float)GameMain.saveData.HighScore / (float)data.Request;
				} else if (data.Type == EnumState.enumAchievementFlag.HighLevel) {
					BarLabel.text = GameMain.saveData.HighLevel.ToString();
					BarFiilAmount.fillAmount = (float)GameMain.saveData.HighLevel / (float)data.Request;
				} else if (data.Type == EnumState.enumAchievementFlag.ClearGarbage) {
					BarLabel.text = GameMain.saveData.ClearGarbageAmount.ToString();
					BarFiilAmount.fillAmount = (float)GameMain.saveData.ClearGarbageAmount / (float)data.Request;
				} else if (data.Type == EnumState.enumAchievementFlag.PenguinEatAmount) {
					BarLabel.text = GameMain.saveData.PenguinEatAmount.ToString();
					BarFiilAmount.fillAmount = (float)GameMain.saveData.PenguinEatAmount / (float)data.Request;
				} else if (data.Type == EnumState.enumAchievementFlag.GamePlaytAmount) {
					BarLabel.text = GameMain.saveData.GamePlaytAmount.ToString();
					BarFiilAmount.fillAmount = (float)GameMain.saveData.GamePlaytAmount / (float)data.Request;
				} else if (data.Type == EnumState.enumAchievementFlag.ItemUseAmount) {
					BarLabel.text = GameMain.saveData.ItemUseAmount.ToString();
					BarFiilAmount.fillAmount = (float)GameMain.saveData.ItemUseAmount / (float)data.Request;
				} else if (data.Type == EnumState.enumAchievementFlag.ADViewAmount) {
					BarLabel.text = GameMain.saveData.ADViewAmount.ToString();
					BarFiilAmount.fillAmount = (float)GameMain.saveData.ADViewAmount / (float)data.Request;
				} else if (data.Type == EnumState.enumAchievementFlag.PenguinGetAmount) {
					// Counts the penguins unlocked so far.
					int IsOpenCount = GameMain.saveData.PenguinOpenList.FindAll(x => {
						if (x == true) {
							return true;
						}
						return false;
					}).Count;
					BarLabel.text = IsOpenCount.ToString();
					BarFiilAmount.fillAmount = (float)IsOpenCount / (float)data.Request;
				}
			}
		}
		AchievementBoardGrid.repositionNow = true;

		// The header shows completed, total and percentage: 3 of 12 gives "3/12(25%)", as the "0%"
		// format multiplies by 100 and rounds.
		AchievementTop.transform.Find("Count").GetComponent<UILabel>().text = GameMain.saveData.AchievementCompleteList.Count +
																		"/" + DataTableManager.GetAchievementAmount() +
																		"(" + ((float)GameMain.saveData.AchievementCompleteList.Count / (float)DataTableManager.GetAchievementAmount()).ToString("0%") + ")";

		AchievementObj.gameObject.SetActive(true);
	}
	/// <summary>
	/// Turns row colliders and scrolling back on once the panel has animated in, matching
	/// StoreTweenEnd.
	/// </summary>
	public void ArchievementTweenEnd() {
		for (int i = 0; i < AchievementBoardGrid.transform.childCount; i++) {
			AchievementBoardGrid.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		AchievementObj.Find("Bot/Objects").GetComponent<UIScrollView>().enabled = true;
	}
	public void CloseAchievement() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		AchievementTop.PlayForward();
		AchievementBot.PlayForward();
	}

	public void CloseAchievementEnd() {
		// Same cleanup as CloseSotreEnd: rewind tweens while still active, destroy rows, reset the
		// scroll position, then hide.
		UITweener[] anim = AchievementObj.GetComponentsInChildren<UITweener>();
		for (int i = 0; i < anim.Length; i++) {
			if (anim[i].transform.parent.name == "AchieveContent") {
				anim[i].ResetToBeginning();
				anim[i].enabled = false;
			} else {
				anim[i].ResetToBeginning();
				anim[i].PlayForward();
			}
		}
		for (int i = 0; i < AchievementBoardGrid.transform.childCount; i++) {
			Destroy(AchievementBoardGrid.transform.GetChild(i).gameObject);
		}
		AchievementObj.Find("Bot/Objects").GetComponent<UIPanel>().clipOffset = Vector2.zero;
		AchievementObj.Find("Bot/Objects").localPosition = Vector3.zero;
		Destroy(AchievementObj.Find("Bot/Objects").GetComponent<SpringPanel>());
		AchievementObj.gameObject.SetActive(false);
	}

	/// <summary>
	/// Pays out the reward for the row that was tapped, at most once per achievement.
	/// </summary>
	public void TakeAchievementReward(Transform trans) {
		// The row name is the ID string set by OpenAchievement.
		ushort ID = Convert.ToUInt16(trans.name);
		AchievementData data = DataTableManager.GetAchievementData(ID);
		// Only a completed and unclaimed achievement pays out; a second tap finds the flag true
		// and does nothing.
		if (GameMain.saveData.AchievementCompleteList.Contains(data.ID) == true && GameMain.saveData.AchievementRewardState[GameMain.saveData.AchievementCompleteList.IndexOf(data.ID)] == false) {
			SoundManager.Inst.PlaySFX("Sound/SFX/sfx_received");
			if (data.RewardType == EnumState.enumAchievementRewardFlag.Broom) {
				UI000_Common.Inst.OpenRewardReceive("icon_02", data.RewardAmount);
				GameMain.saveData.Broom = GameMain.saveData.Broom + data.RewardAmount;
			} else if (data.RewardType == EnumState.enumAchievementRewardFlag.Whistle) {
				UI000_Common.Inst.OpenRewardReceive("icon_01", data.RewardAmount);
				GameMain.saveData.Whistle = GameMain.saveData.Whistle + data.RewardAmount;
			} else if (data.RewardType == EnumState.enumAchievementRewardFlag.DoubleFish) {
				UI000_Common.Inst.OpenRewardReceive("icon_04", data.RewardAmount);
				GameMain.saveData.DoubleFish = GameMain.saveData.DoubleFish + data.RewardAmount;
			} else if (data.RewardType == EnumState.enumAchievementRewardFlag.Heart) {
				UI000_Common.Inst.OpenRewardReceive("icon_20", data.RewardAmount);
				// Energy goes through EnergyAdd rather than the saved field; the heart label is
				// refreshed by LateUpdate.
				GameMain.Inst.EnergyAdd(data.RewardAmount);
			} else if (data.RewardType == EnumState.enumAchievementRewardFlag.Pegnuin) {
				// RewardPrams is the index into PenguinOpenList, and the icon number is that index
				// plus 35: index 2 shows icon_37.
				GameMain.saveData.PenguinOpenList[data.RewardPrams] = true;

				int res = 35 + data.RewardPrams;
				UI000_Common.Inst.OpenRewardReceive("icon_" + res.ToString(), 1);

				// Rerunning ReviewPenguin lifts the black tint from the newly unlocked penguin.
				ReviewPenguin();
			}

			UILabel Complete = trans.transform.Find("Complete").GetComponent<UILabel>();
			UILabel Name = trans.transform.Find("Name").GetComponent<UILabel>();
			UILabel Despcription = trans.transform.Find("Description").GetComponent<UILabel>();
			UISprite Present = trans.transform.Find("Present").GetComponent<UISprite>();
			UISprite Bg = trans.transform.Find("Bg").GetComponent<UISprite>();
			// Repaints this one row in its claimed look instead of rebuilding the list.
			Complete.color = CommonConst.COLOR_FOR_ACHIEVEMENT_BLUE;
			Complete.text = "Complete";
			DoubleFishLabel.text = GameMain.saveData.DoubleFish.ToString();
			BroomLabel.text = GameMain.saveData.Broom.ToString();
			WhistleLabel.text = GameMain.saveData.Whistle.ToString();
			Bg.color = CommonConst.COLOR_FOR_ACHIEVEMENT_BOARD_LIGHTYELLOW;
			Present.spriteName = "icon_28";

			// The claimed flag is set at the same position as the ID, then saved.
			GameMain.saveData.AchievementRewardState[GameMain.saveData.AchievementCompleteList.IndexOf(data.ID)] = true;
			GameMain.Inst.Save();
		}
	}
	/// <summary>
	/// True when the stat for the achievement's type has reached Request, with &gt;= so exact
	/// equality counts; a type not listed returns false.
	/// </summary>
	bool CheckAchievementComplete(AchievementData data) {
		if (data.Type == EnumState.enumAchievementFlag.HighScore) {
			if (GameMain.saveData.HighScore >= data.Request) {
				return true;
			}
		} else if (data.Type == EnumState.enumAchievementFlag.HighLevel) {
			if (GameMain.saveData.HighLevel >= data.Request) {
				return true;
			}
		} else if (data.Type == EnumState.enumAchievementFlag.ClearGarbage) {
			if (GameMain.saveData.ClearGarbageAmount >= data.Request) {
				return true;
			}
		} else if (data.Type == EnumState.enumAchievementFlag.PenguinEatAmount) {
			if (GameMain.saveData.PenguinEatAmount >= data.Request) {
				return true;
			}
		} else if (data.Type == EnumState.enumAchievementFlag.GamePlaytAmount) {
			if (GameMain.saveData.GamePlaytAmount >= data.Request) {
				return true;
			}
		} else if (data.Type == EnumState.enumAchievementFlag.ItemUseAmount) {
			if (GameMain.saveData.ItemUseAmount >= data.Request) {
				return true;
			}
		} else if (data.Type == EnumState.enumAchievementFlag.ADViewAmount) {
			if (GameMain.saveData.ADViewAmount >= data.Request) {
				return true;
			}
		} else if (data.Type == EnumState.enumAchievementFlag.PenguinGetAmount) {
			int IsOpenCount = GameMain.saveData.PenguinOpenList.FindAll(x => {
				if (x == true) {
					return true;
				}
				return false;
			}).Count;
			if (IsOpenCount >= data.Request) {
				return true;
			}
		}
		return false;
	}
	public void OpenHowToPlay() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		// Each opening restarts the guide at page 0.
		HowToPlayIndex = 0;
		HowToPlayLabel.text = "Next";
		// Textures load by two-digit page number, so page 0 is "Texture/HowToPlay/How_00".
		HowToPlayTexture.mainTexture = CommonFunction.LoadTextureAsset("Texture/HowToPlay/How_" + HowToPlayIndex.ToString("00"));
		HowToPlayObj.gameObject.SetActive(true);
	}

	public void CloseHowToPlay() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		HowToPlayTop.PlayForward();
		HowToPlayBot.PlayForward();
	}

	public void CloseHowToPlayEnd() {
		UITweener[] anim = HowToPlayObj.GetComponentsInChildren<UITweener>();
		for (int i = 0; i < anim.Length; i++) {
			if (anim[i].transform.parent.name == "HowToPlayContent") {
				anim[i].ResetToBeginning();
				anim[i].enabled = false;
			} else {
				anim[i].ResetToBeginning();
				anim[i].PlayForward();
			}
		}
		HowToPlayObj.gameObject.SetActive(false);
	}

	public void HowToPlayNext() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		// From page 4, Next goes to 5; from 5 to 6; at 6 it stays 6. The texture index is capped
		// at 5, so the last page stays visible while the start runs.
		HowToPlayIndex = Math.Min(HowToPlayIndex + 1, 6);
		HowToPlayTexture.mainTexture = CommonFunction.LoadTextureAsset("Texture/HowToPlay/How_" + Math.Min(HowToPlayIndex, 5).ToString("00"));
		// Index 5 is the final page, so its button reads "Start". Pressing it runs the normal start
		// checks at 6, which stays the index, so a refused start can be pressed again.
		if (HowToPlayIndex == 5) {
			HowToPlayLabel.text = "Start";
		} else if (HowToPlayIndex == 6) {
			ClickToStart();
		} else {
			HowToPlayLabel.text = "Next";
		}
	}

	public void Share() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		string ShareString;
		// The shared message includes the player's saved high score.
		ShareString = "Let's Play @LastPenguins with me! My best Score " + GameMain.saveData.HighScore.ToString() + " https://gamesite.example/";
		string title = "Let's Play LastPenguins";
		NativeShare.Share(ShareString, null, null, title, "text/html", true, String.Empty);

	}

	public void Leaderboard() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		// The leaderboard opens only when Social.localUser is authenticated; otherwise a message
		// is only logged.
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI();
		} else {
			print("沒辦法連上 Play Services");
		}
	}

	/// <summary>
	/// The ad button is shown only while a reward ad is ready.
	/// </summary>
	void RewardLoadComplete() {
		print("回傳影片下載 - 成功");
		ADTrans.gameObject.SetActive(true);
	}

	void RewardLoadFault() {
		print("回傳影片下載 - 失敗");
		ADTrans.gameObject.SetActive(false);
	}

	public void ADView() {
		SoundManager.Inst.PlaySFX("Sound/SFX/btn_click");
		if (DBControlManager.ConnectionStatus() == 0) {
			UI000_Common.Inst.OpenBillBoard(DataTableManager.GetTableString(4020));
			return;
		}
		// AdRewardPlayEnd is passed as the callback that grants the reward.
		ADManager.Inst.ShowRewardAD(AdRewardPlayEnd);
	}

	void AdRewardPlayEnd() {
		SoundManager.Inst.PlaySFX("Sound/SFX/sfx_received");
		print("完成影片 給獎勵");
		// Random.Range on ints excludes the upper bound, giving 1 to 100: 1 to 30 is a broom
		// (30%), 31 to 50 a whistle (20%), 51 to 70 a double fish (20%), 71 to 100 one energy
		// (30%).
		int Probablity = UnityEngine.Random.Range(1, 101);
		if (Probablity <= 30) {
			UI000_Common.Inst.OpenRewardReceive("icon_02", 1);
			GameMain.saveData.Broom += 1;
		} else if (Probablity > 30 && Probablity <= 50) {
			UI000_Common.Inst.OpenRewardReceive("icon_01", 1);
			GameMain.saveData.Whistle += 1;
		} else if (Probablity > 50 && Probablity <= 70) {
			UI000_Common.Inst.OpenRewardReceive("icon_04", 1);
			GameMain.saveData.DoubleFish += 1;
		} else if (Probablity > 70 && Probablity <= 100) {
			UI000_Common.Inst.OpenRewardReceive("icon_20", 1);
			GameMain.Inst.EnergyAdd(1);
		} else {
			print("廣告有錯 機率不對 !");
			UI000_Common.Inst.OpenRewardReceive("icon_04", 1);
			GameMain.saveData.DoubleFish += 1;
		}

		DoubleFishLabel.text = GameMain.saveData.DoubleFish.ToString();
		BroomLabel.text = GameMain.saveData.Broom.ToString();
		WhistleLabel.text = GameMain.saveData.Whistle.ToString();
		HeartAmountLabel.text = GameMain.saveData.Energy.ToString();

		// Counts this view toward the ADViewAmount achievement.
		GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.ADViewAmount, 1);

		// Checks readiness again so the ad button hides until another ad has loaded.
		ADManager.Inst.CheckRewardIsReady(RewardLoadComplete, RewardLoadFault);

	}

	/// <summary>
	/// Runs every frame, so energy recovered by the timer or changed elsewhere shows without an
	/// explicit refresh.
	/// </summary>
	void LateUpdate() {
		HeartTimeLabel.text = GameMain.Inst.GetRecoverEnergyTimerString();
		HeartAmountLabel.text = GameMain.saveData.Energy.ToString();
	}
}
