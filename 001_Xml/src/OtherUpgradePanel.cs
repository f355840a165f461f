/*
 * Runs the equipment screen, where the player browses pets, wings, mounts, weapons and bundle
 * packages, previews them in the 3D scene, and buys or equips them before going on to level
 * selection or the pre-game screen. typeId picks the category (0 pet, 1 wing, 2 mount, 3 weapon, 4
 * package), and itemId is an index into that category's property dictionary and also into the
 * pooled item cells. SetSelectType and SetSelectItem update both, then refresh the item strip, the
 * property panel, the unlock and price button, and the total power display. Purchases go through
 * UImgr payment calls whose result callbacks equip the item; when isAutoToNextPanel is set, they
 * hand SetAutoToNextPanel to UImgr instead of running it. The panel writes the data managers'
 * equipped ids and temp (previewed) ids, and the scene shows whatever those hold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class OtherUpgradePanel : UIPanelBase
{
	/// <summary>
	/// Set in Awake. Static entry points such as SetOpenSelf reach the live panel through it.
	/// </summary>
	public static OtherUpgradePanel instance;

	/// <summary>
	/// Active category: 0 pet, 1 wing, 2 mount, 3 weapon, 4 package. -1 means none, which forces
	/// SetSelectType to run in full.
	/// </summary>
	public int typeId = -1;
	/// <summary>
	/// Index of the viewed item in the active category's dictionary and in tempItems. -1 when
	/// nothing is selected, which hides the slide buttons and resets the selection highlight.
	/// </summary>
	public int itemId = -1;
	/// <summary>
	/// Static, so it outlives the panel's enable and disable cycles. Each weapon model shown is
	/// added once.
	/// </summary>
	public static List<GameObject> allPrefabs = new List<GameObject>();
	/// <summary>
	/// Pooled item cells, static and grow-only. SetShowItem reuses the first N, creates more when
	/// needed and hides the rest, so cell i always shows dictionary entry i.
	/// </summary>
	public static List<GameObject> tempItems = new List<GameObject>();
	public GameObject itemPrefab;
	public Transform itemParent;
	public GameObject petPropertyPanel;
	public GameObject mountPropertyPanel;
	public GameObject wingPropertyPanel;
	public GameObject weaponPropertyPanel;
	public GameObject packagePropertyPanel;
	/// <summary>
	/// References to the data managers' dictionaries, taken in Awake. They are read by integer
	/// index starting at 0.
	/// </summary>
	Dictionary<int,PetProperty> tempPetProperty;
	Dictionary<int,MountProperty> tempMountProperty;
	Dictionary<int,WingProperty> tempWingProperty;
	Dictionary<int,PackageProperty> tempPackageProperty;
	/// <summary>
	/// Slot 0 holds the left weapon model and slot 1 the right one. Both are hidden before any
	/// other category or weapon is shown.
	/// </summary>
	GameObject[] oldPrefabs = new GameObject[2];
	/// <summary>
	/// The property panel shown last; it is hidden when another one takes its place.
	/// </summary>
	GameObject oldPropertyPanel;
	public ItemPanel itemPanel;
	public Transform leftPrefabParent;
	public Transform rightPrefabParent;
	public GameObject[] typeBtns;
	/// <summary>
	/// Captured in Awake before any tween moves the buttons, so resets return them to their layout
	/// positions.
	/// </summary>
	Vector3[] typeBtnsOriginPos;
	Vector3 itemPanelOriginPos;
	[HideInInspector]
	public int oldTypeSelectedId;
	[HideInInspector]
	public Image oldItemSelectedImg;
	public GameObject unlockBtn;
	public GameObject unlocakLooseImg;
	public GameObject unlockChildText;
	public Text unlockComplexText;
	public GameObject priceObj;
	public Image priceImg;
	public Text priceText;
	public Image[] priceNumbers;
	public GameObject fragmentObj;
	public Image fragmentImg;
	public Text fragmentName;
	public Text fragmentText;
	public GameObject btnLeftSlide;
	public GameObject btnRightSlide;
	public GameObject btnVideo;
	/// <summary>
	/// Number of items the slide buttons cycle through. It is 0 for weapons, which disables
	/// sliding, and for mounts it is one less than the dictionary count.
	/// </summary>
	int tempItemCount;
	/// <summary>
	/// Type buttons and their effects in entrance order 4, 2, 1, 0, 3, filled by
	/// SetInitTypeBtnInfo.
	/// </summary>
	List<GameObject> tempTypeBtns = new List<GameObject> ();
	List<GameObject> tempTypeBtnsEffect = new List<GameObject> ();
	[HideInInspector]
	public bool enterThisPanel=true;
	[HideInInspector]
	public bool autoEquipThingWhenToNextPanel=true;
	[HideInInspector]
	public bool isAutoToNextPanel;
	public GameObject totalPowerObj;
	public Image[] totalPowerImgs;
	public GameObject powerUpArrow;
	public GameObject[] typeBtnEffects;
	public Transform[] buyImgTrans;
	public Transform[] priceImgTrans;
	public GameObject[] packageNameImgs;

	/// <summary>
	/// Origin positions must be stored here, before SetShowTypeBtns and the selection tweens move
	/// the buttons and the item panel. The video button appears only when the SDK reports the
	/// matching ad type.
	/// </summary>
	void Awake(){
		instance = this;
		typeBtnsOriginPos = new Vector3[typeBtns.Length];
		itemPanelOriginPos = itemPanel.transform.localPosition;
		for (int i = 0; i < typeBtns.Length; i++) {
			typeBtnsOriginPos [i] = typeBtns [i].transform.localPosition;
		}
		SetInitTypeBtnInfo ();
		tempPetProperty = PetDataMgr.instance.allPetProperties;
		tempMountProperty = MountDataMgr.instance.allMountProperties;
		tempWingProperty = WingDataMgr.instance.allWingProperties;
		tempPackageProperty = PackageDataMgr.instance.allPackageProperties;
		if (SDKManager.instance.GetADType (PushType.PushTypeShippingDiscount)) {
			btnVideo.SetActive (true);
		}else {
			btnVideo.SetActive (false);
		}
	}

	/// <summary>
	/// The listener added here is removed in OnDisable, so item-count events only reach an enabled
	/// panel. SetShowTypeBtns runs as a coroutine, so the category selection below happens while
	/// enterThisPanel is still true and uses the entrance animations.
	/// </summary>
	void OnEnable(){
		//显示横屏广告
		SDKManager.instance.OpenScreenAdvertisement (6);
		UImgr.instance.SetStopDisappearRunScene ();
		GameHelper.SetActiveSafely (GameManager.instance.AwardLevelObj,true);
		enterThisPanel = true;
		if (UImgr.instance.sceneManager != null) {
			GameHelper.SetActiveSafely (UImgr.instance.sceneManager, true);
		}
		LGameEventDispatcher.addListener ("LItemCountChangeEvent",OnItemCountChangeEvent);
		StartCoroutine(SetShowTypeBtns ());
		// Resetting typeId to -1 defeats the same-type early return in SetSelectType, so the
		// package view is rebuilt every time the panel opens.
		typeId = -1;
		SetSelectType (4);
		SetShowTotalPower ();
	}

	void OnDisable(){
		if (UImgr.instance) {
			UImgr.instance.SetDisappearRunScene ();
		}
		LGameEventDispatcher.removeListener ("LItemCountChangeEvent", OnItemCountChangeEvent);
	}

	public void GetVideoAward(){
		// The result arrives through one of the two callbacks below.
		SDKManager.instance.OnVideoGiftPackgeClick (-2,VideoCallBack,VideoFailueCallBack);
	}

	public void VideoCallBack () {
		// Shows the gain panel for 10 of item 1, then adds the same amount to the inventory.
		GainThingPanel.SetOpenSelf (1, 10, false);
		LItemManager.Instance.AddItem (1, 10);
	}

	public void VideoFailueCallBack () {
		// The ad result code picks the message: the daily-limit code gets its own text, and any
		// other failure gets a generic one.
		AdPlayResultCode finishType = SDKManager.instance.adResType;
		switch (finishType) {
		case AdPlayResultCode.AD_PLAY_RESULT_CODE_FULL_OF_TODAY:
			MessageController.SetShowMessage("视频已达上限，明日再来！",Color.red, "middle");
			break;
		default:
			MessageController.SetShowMessage("视频加载失败！",Color.red, "middle");
			break;
		}
	}

	/// <summary>
	/// Performs the same reset as OnEnable, without the ad, the listener or the entrance animation.
	/// </summary>
	public void SetResetPanel(){
		typeId = -1;
		SetSelectType (4);
		SetShowTotalPower ();
	}

	/// <summary>
	/// Sets the entrance order for the type buttons: the package button first, then 2, 1, 0 and 3.
	/// typeBtns and typeBtnEffects need at least five entries.
	/// </summary>
	void SetInitTypeBtnInfo(){
		tempTypeBtns.Add (typeBtns [4]);
		tempTypeBtns.Add (typeBtns [2]);
		tempTypeBtns.Add (typeBtns [1]);
		tempTypeBtns.Add (typeBtns [0]);
		tempTypeBtns.Add (typeBtns [3]);

		tempTypeBtnsEffect.Add (typeBtnEffects [4]);
		tempTypeBtnsEffect.Add (typeBtnEffects [2]);
		tempTypeBtnsEffect.Add (typeBtnEffects [1]);
		tempTypeBtnsEffect.Add (typeBtnEffects [0]);
		tempTypeBtnsEffect.Add (typeBtnEffects [3]);
	}

	/// <summary>
	/// If no instance exists, the panel is opened through UImgr. instance must be set by the time
	/// the following lines run, since each of them dereferences it. The panel is then added to the
	/// open list once, made the current panel, and SetExitSelf is registered as the back action.
	/// </summary>
	public static void SetOpenSelf(){
		if (instance == null) {
			UImgr.SetOpenSelf(UImgr.instance.uipanels.otherUpgradePanel);
		}else {
			UImgr.SetShowPanel (instance.gameObject);
		}
		if (!UImgr.instance.tempOpenPanelList.Contains (instance.gameObject)) {
			UImgr.instance.tempOpenPanelList.Add (instance.gameObject);
		}
		UImgr.instance.SetAddCurPanel (instance.gameObject);
		UImgr.instance.SetAddEscAction (instance.SetExitSelf);
		UImgr.SetOpenOtherThings (instance);
	}

	public void SetExitSelf(){
		GameHelper.SetActiveSafely (instance.gameObject,false);
	}

	public void SetBackFunc ()
	{
		// Runs the back action that SetOpenSelf registered, which is SetExitSelf unless another
		// action was pushed later.
		UImgr.instance.SetExecuteEscAction ();
	}

	void SetSpecialAction_First ()
	{
		// Buys tempBuyItemCount of item tempBuyItemId (set to item 1 by SetNextState) through the
		// SDK. Only a successful result continues, into SetActionAfterConfimBuyThing.
		UImgr.instance.SetBuyThingPassSDK (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, false, OnBuyItemResult);
	}

	void OnBuyItemResult(PayResult result,int param1,int payType){
		if (result.code == PayResultCode.计费成功) {
			SetActionAfterConfimBuyThing ();
		}
	}

	/// <summary>
	/// Called when the player continues from this screen. For pet, wing and mount, an unowned
	/// viewed item opens a purchase prompt and the method returns. Confirming buys the item and
	/// navigates later; the other outcome navigates at once. An owned item is equipped if
	/// autoEquipThingWhenToNextPanel is still true. Packages prompt only after level 3. Every path
	/// that does not return ends in SetAutoToNextPanel.
	/// </summary>
	public void SetNextState(){
		switch (typeId) {
		case 0:
			if (LItemManager.Instance.GetItem (tempPetProperty [itemId].itemId).Count == 0) {
				LPayItem item = LPaymentConfigManager.GetPayConfigItem (tempPetProperty [itemId].itemId, 1, DealPayReason.购买, false);
				// The count of item 1 is compared with the diamond price. When it falls short,
				// flagged users go through special billing first, and everyone else sees the same
				// confirmation prompt as when they can afford it.
				if (item.priceInDiamond > LItemManager.Instance.GetItem (1).Count) {
					if (UImgr.instance.isSpecialUser) {
						UImgr.instance.tempBuyItemId = 1;
						UImgr.instance.tempBuyItemCount = item.priceInLess;
						UImgr.instance.SetTempConsumeInfo (ConsumeType.Buy, tempPetProperty [itemId].itemId);
						// SetSpecialAction_First runs on acceptance and SetAutoToNextPanel on the
						// other outcome.
						UImgr.instance.SetSpecialBuyThing (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount,SpecialBillintType.Shop, SetSpecialAction_First, SetAutoToNextPanel);
					} else {
						string messageText = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice (item) + ConstString.buy + LItemManager.Instance.GetItem (tempPetProperty [itemId].itemId).name + "？";
						WhetherContinuePanel.SetOpenSelf (SetActionAfterConfimBuyThing, SetAutoToNextPanel, messageText);
					}
				} else {
					string messageText = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice (item) + ConstString.buy + LItemManager.Instance.GetItem (tempPetProperty [itemId].itemId).name + "？";
					WhetherContinuePanel.SetOpenSelf (SetActionAfterConfimBuyThing, SetAutoToNextPanel, messageText);
				}
				return;
			} else {
				if (autoEquipThingWhenToNextPanel) {
					PetDataMgr.instance.curPetId = itemId;
				}
			}
			break;
		case 1:
			if (LItemManager.Instance.GetItem (tempWingProperty [itemId].itemId).Count == 0) {
				LPayItem item = LPaymentConfigManager.GetPayConfigItem (tempWingProperty [itemId].itemId, 1, DealPayReason.购买, false);
				if (item.priceInDiamond > LItemManager.Instance.GetItem (1).Count) {
					if (UImgr.instance.isSpecialUser) {
						UImgr.instance.tempBuyItemId = 1;
						UImgr.instance.tempBuyItemCount = item.priceInLess;
						UImgr.instance.SetTempConsumeInfo (ConsumeType.Buy, tempWingProperty [itemId].itemId);
						UImgr.instance.SetSpecialBuyThing (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop, SetSpecialAction_First, SetAutoToNextPanel);
					} else {
						string messageText = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice (item) + ConstString.buy + LItemManager.Instance.GetItem (tempWingProperty [itemId].itemId).name + "？";
						WhetherContinuePanel.SetOpenSelf (SetActionAfterConfimBuyThing, SetAutoToNextPanel, messageText);
					}
				} else {
					string messageText = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice (item) + ConstString.buy + LItemManager.Instance.GetItem (tempWingProperty [itemId].itemId).name + "？";
					WhetherContinuePanel.SetOpenSelf (SetActionAfterConfimBuyThing, SetAutoToNextPanel, messageText);
				}
				return;
			}else {
				if (autoEquipThingWhenToNextPanel) {
					WingDataMgr.instance.curWingId = itemId;
				}
			}
			break;
		case 2:
			// If the mount category has nothing selected, it falls back to the default mount so
			// the dictionary lookup below has a valid key.
			if (itemId < 0) {
				itemId = MountDataMgr.defaultMountId;
			}
			if (LItemManager.Instance.GetItem (tempMountProperty [itemId].itemId).Count == 0) {
				LPayItem item = LPaymentConfigManager.GetPayConfigItem (tempMountProperty [itemId].itemId, 1, DealPayReason.购买, false);
				if (item.priceInDiamond > LItemManager.Instance.GetItem (1).Count) {
					if (UImgr.instance.isSpecialUser) {
						UImgr.instance.tempBuyItemId = 1;
						UImgr.instance.tempBuyItemCount = item.priceInLess;
						UImgr.instance.SetTempConsumeInfo (ConsumeType.Buy, tempMountProperty [itemId].itemId);
						UImgr.instance.SetSpecialBuyThing (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop, SetSpecialAction_First, SetAutoToNextPanel);
					} else {
						string messageText = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice (item) + ConstString.buy + LItemManager.Instance.GetItem (tempMountProperty [itemId].itemId).name + "？";
						WhetherContinuePanel.SetOpenSelf (SetActionAfterConfimBuyThing, SetAutoToNextPanel, messageText);
					}
				} else {
					string messageText = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice (item) + ConstString.buy + LItemManager.Instance.GetItem (tempMountProperty [itemId].itemId).name + "？";
					WhetherContinuePanel.SetOpenSelf (SetActionAfterConfimBuyThing, SetAutoToNextPanel, messageText);
				}
				return;
			}else {
				// The default mount is never written as the equipped mount here.
				if (itemId != MountDataMgr.defaultMountId) {
					if (autoEquipThingWhenToNextPanel) {
						MountDataMgr.instance.curMountId = itemId;
					}
				}
			}
			break;
		case 4:
			if (!PackageDataMgr.instance.SetJudgePackageIsHave (itemId)) {
				// At pass level 3 or below, the empty branch skips the prompt, and the switch
				// falls through to SetAutoToNextPanel without buying anything.
				if (UImgr.instance.passLevelNum <= 3) {
				}else {
					string thingName = "";
					// Picks the prompt text for packages 0 to 3; any other id leaves the name
					// empty.
					switch (itemId) {
					case 0:
						thingName = ConstString.whetherBuyPackage1;
						break;
					case 1:
						thingName = ConstString.whetherBuyPackage2;
						break;
					case 2:
						thingName = ConstString.whetherBuyPackage3;
						break;
					case 3:
						thingName = ConstString.whetherBuyPackage4;
						break;
					default:
						break;
					}
					// The prompt shows the pay-config price for the package's item id.
					LPayItem item = LPaymentConfigManager.GetPayConfigItem (tempPackageProperty[itemId].itemId, 1, DealPayReason.购买, false);
					string messagetext = ConstString.whetherSpend + UImgr.instance.GetCurThingPrice (item) + ConstString.buy + thingName;
					WhetherContinuePanel.SetOpenSelf (SetActionAfterConfirmBuyPackage, SetAutoToNextPanel, messagetext);
					return;
				}
			}else {
				//自动替换装备
				SetEquipmentPackageThingNextStep();
			}
			break;
		default:
			break;
		}
		SetAutoToNextPanel ();
	}

	/// <summary>
	/// For an owned package, finds the index of each contained mount, pet and wing by item id and
	/// writes it as equipped. The loops do not break, so when item ids repeat the last index wins.
	/// When nothing matches, the equipped id keeps its current value.
	/// </summary>
	void SetEquipmentPackageThingNextStep(){
		for (int i = 0; i < MountDataMgr.instance.allMountProperties.Count; i++) {
			if (MountDataMgr.instance.allMountProperties [i].itemId == PackageDataMgr.instance.allPackageProperties[itemId].mountId) {
				MountDataMgr.instance.curMountId = i;
			}
		}
		for (int i = 0; i < PetDataMgr.instance.allPetProperties.Count; i++) {
			if (PetDataMgr.instance.allPetProperties [i].itemId == PackageDataMgr.instance.allPackageProperties [itemId].petId) {
				PetDataMgr.instance.curPetId = i;
			}
		}
		for (int i = 0; i < WingDataMgr.instance.allWingProperties.Count; i++) {
			if (WingDataMgr.instance.allWingProperties [i].itemId == PackageDataMgr.instance.allPackageProperties [itemId].wingId) {
				WingDataMgr.instance.curWingId = i;
			}
		}
	}

	//购买物品
	void SetActionAfterConfimBuyThing(){
		// The flag is set before buying so that the purchase callback schedules navigation once
		// the item is granted.
		isAutoToNextPanel = true;
		SetUnlockThing ();
	}

	//购买物品
	void SetActionAfterConfirmBuyPackage(){
		// Same as above, but for the package purchase path.
		isAutoToNextPanel = true;
		SetBuyPackageAction ();
	}

	//不购买
	void SetActionAfterCancelBuyThing(){
		// Clearing the flag means a later purchase made from the item view stays on this screen.
		isAutoToNextPanel = false;
	}

	/// <summary>
	/// Easy and Boss levels close this panel and open level selection. Every other level type opens
	/// the pre-game panel and leaves this one in place. A page log records the transition in both
	/// cases.
	/// </summary>
	public void SetAutoToNextPanel(){
		MusicMgr.instance.SetPlayMusic (MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundStartGame],MusicType.Sound,false);
		if (UImgr.instance.currentLevelType == LevelType.Easy || UImgr.instance.currentLevelType ==LevelType.Boss) {
			UImgr.instance.SetSendPageLog (true, ConstString.equipmentPanel, ConstString.selectLevelPanel);
			SetExitSelf ();
			SelectLevelPanelMgr.SetOpenSelf ();
		}else {
			UImgr.instance.SetSendPageLog (true, ConstString.equipmentPanel, ConstString.preGamePanel);
			PreGamePanelMgr.SetOpenSelf ();
		}
	}

	/// <summary>
	/// Returns early when the category is already active, so callers that need a refresh set typeId
	/// to -1 first. For pet and wing, saveUpgradePanelData decides whether the preview starts at
	/// index 0 or at the equipped item; the equipped item is clamped to 0 when nothing is equipped
	/// (-1). Each case sets tempItemCount and builds its view. The shared tail then refreshes the
	/// unlock button, slide buttons and power for the itemId that view chose.
	/// </summary>
	public void SetSelectType(int typeid){
		if (typeId == typeid) {
			return;
		}
		// Changing category turns auto-equip back on, undoing an earlier discharge.
		autoEquipThingWhenToNextPanel = true;
		MusicMgr.instance.SetPlayMusic (MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundPageTurn],MusicType.Sound,false);
		typeId = typeid;
		SetTypeSelectedEffect (typeid);
		GameHelper.SetActiveSafely (fragmentObj,false);
		switch (typeid) {
		case 0:
			UImgr.instance.SetSendPageLog (false, ConstString.equipmentPanel, ConstString.equipmentPanel_Pet);
			// Preview ids are reset to the equipped ones, so the scene shows the real loadout
			// around the item being browsed.
			PlayerDataMgr.instance.curTempPlayerId = PlayerDataMgr.instance.curPlayerId;
			MountDataMgr.instance.curTempMountId = MountDataMgr.instance.curMountId;
			SceneAndCameraManager.instance.SetShowAllOwnEquipment ();
			tempItemCount = tempPetProperty.Count;
			if (!UImgr.instance.saveUpgradePanelData) {
				PetDataMgr.instance.curTempPetId = 0;
			}else {
				PetDataMgr.instance.curTempPetId = PetDataMgr.instance.curPetId;
				if (PetDataMgr.instance.curTempPetId < 0) {
					PetDataMgr.instance.curTempPetId = 0;
				}
			}
			SetShowPetInfo ();
			break;
		case 1:
			UImgr.instance.SetSendPageLog (false, ConstString.equipmentPanel, ConstString.equipmentPanel_Wing);
			PlayerDataMgr.instance.curTempPlayerId = PlayerDataMgr.instance.curPlayerId;
			MountDataMgr.instance.curTempMountId = MountDataMgr.instance.curMountId;
			SceneAndCameraManager.instance.SetShowAllOwnEquipment ();
			tempItemCount = tempWingProperty.Count;
			if (!UImgr.instance.saveUpgradePanelData) {
				WingDataMgr.instance.curTempWingId = 0;
			}else {
				WingDataMgr.instance.curTempWingId = WingDataMgr.instance.curWingId;
				if (WingDataMgr.instance.curTempWingId < 0) {
					WingDataMgr.instance.curTempWingId = 0;
				}
			}
			SetShowWingInfo ();
			break;
		case 2:
			UImgr.instance.SetSendPageLog (false, ConstString.equipmentPanel, ConstString.equipmentPanel_Mount);
			PlayerDataMgr.instance.curTempPlayerId = PlayerDataMgr.instance.curPlayerId;
			SceneAndCameraManager.instance.SetShowAllOwnEquipment ();
			// One fewer than the dictionary size, matching the number of cells SetShowItem lists
			// for mounts.
			tempItemCount = tempMountProperty.Count-1;
			if (!UImgr.instance.saveUpgradePanelData) {
				MountDataMgr.instance.curTempMountId = 0;
			} else {
				// There is no clamp here, so curTempMountId can be -1 when no mount is equipped.
				// SetShowRightBtn and SetShowProperty handle the negative case.
				MountDataMgr.instance.curTempMountId = MountDataMgr.instance.curMountId;
			}
			SetShowMountInfo ();
			break;
		case 3:
			UImgr.instance.SetSendPageLog (false, ConstString.equipmentPanel, ConstString.equipmentPanel_Weapon);
			//默认为和展示的坐骑一样
			MountDataMgr.instance.curTempMountId = MountDataMgr.instance.curMountId;
			SceneAndCameraManager.instance.SetShowAllOwnEquipment ();
			// Weapons have no item strip, so 0 hides the slide buttons and makes the slide
			// handlers return.
			tempItemCount = 0;
			SetShowWeaponInfo ();
			break;
		case 4:
			// The page log is skipped for the automatic selection made on entry.
			if (!enterThisPanel) {
				UImgr.instance.SetSendPageLog (false, ConstString.equipmentPanel, ConstString.equipmentPanel_Package);
			}
			tempItemCount = tempPackageProperty.Count;
			SetShowPackageInfo ();
			break;
		default:
			break;
		}
		SetShowRightBtn (itemId);
		SetShowSlideBtn ();
		SetShowTotalPower ();
	}
		
	/// <summary>
	/// Hides any weapon models, rebuilds the strip with the previewed pet selected, shows its stats
	/// and swaps it into the scene.
	/// </summary>
	public void SetShowPetInfo(){
		SetShowPrefab ();
		SetShowItem<PetProperty>(tempPetProperty,PetDataMgr.instance.curPetId,PetDataMgr.instance.curTempPetId); 
		SetShowProperty (petPropertyPanel, PetDataMgr.instance.curTempPetId);
		SceneAndCameraManager.instance.SetChangeEquipment (typeId,PetDataMgr.instance.curTempPetId);
	}

	/// <summary>
	/// Same flow as pets, but for mounts, and without a scene swap in this method.
	/// </summary>
	public void SetShowMountInfo(){
		SetShowPrefab ();
		SetShowItem<MountProperty>(tempMountProperty,MountDataMgr.instance.curMountId,MountDataMgr.instance.curTempMountId); 
		SetShowProperty (mountPropertyPanel, MountDataMgr.instance.curTempMountId);
	}

	public void SetShowWingInfo(){
		SetShowPrefab ();
		SetShowItem<WingProperty>(tempWingProperty,WingDataMgr.instance.curWingId,WingDataMgr.instance.curTempWingId); 
		SetShowProperty (wingPropertyPanel, WingDataMgr.instance.curTempWingId);
		SceneAndCameraManager.instance.SetChangeEquipment (typeId,WingDataMgr.instance.curTempWingId);
	}

	/// <summary>
	/// Weapons hide the item strip and show the left and right models and the stats for the current
	/// player id.
	/// </summary>
	public void SetShowWeaponInfo(){
		GameHelper.SetActiveSafely (itemPanel.gameObject,false);
		SetShowWeaponPrefab (UImgr.instance.weaponPrefabs,PlayerDataMgr.instance.curPlayerId);
		SetShowProperty (weaponPropertyPanel, PlayerDataMgr.instance.curPlayerId);
	}

	/// <summary>
	/// Packages preview a randomly picked unowned package (see GetAppropriatePackageId). The
	/// previous property panel is hidden before the package panel is shown, and
	/// SetRefreshPackageThing dresses the preview in the package contents.
	/// </summary>
	public void SetShowPackageInfo(){
		int tempPackageId = GetAppropriatePackageId ();
		SetShowPrefab ();
		SetShowItem<PackageProperty> (tempPackageProperty, 0,tempPackageId);
		if (oldPropertyPanel != null) {
			GameHelper.SetActiveSafely (oldPropertyPanel, false);
		}
		SetShowProperty (packagePropertyPanel, tempPackageId);
		SetRefreshPackageThing ();
	}

	/// <summary>
	/// Makes four random draws from the list of package ids 0 to 3. An owned package is removed
	/// from the list; an unowned one stays and becomes the result, so the last unowned draw wins.
	/// Example: with package 1 owned, the draws could remove 1 and then pick 0, 3 and 2, giving 2.
	/// If no unowned package is drawn, the result stays 3.
	/// </summary>
	public int GetAppropriatePackageId(){
		int packageId = 3;
		List<int> tempPackageIds = new List<int> ();
		for (int i = 0; i < 4; i++) {
			tempPackageIds.Add (i);
		}

		for (int i = 0; i < 4; i++) {
			int tempValue = Random.Range (0, tempPackageIds.Count);
			if (PackageDataMgr.instance.SetJudgePackageIsHave (tempPackageIds [tempValue])) {
				tempPackageIds.RemoveAt (tempValue);
			}else {
				packageId = tempPackageIds [tempValue];
			}
		}
		return packageId;
	}

	/// <summary>
	/// The right model index is thingid plus the number of weapons, so prefabs holds all left
	/// models followed by all right ones. Example: with 3 weapons and thingid 1, prefabs[1] goes
	/// left and prefabs[4] goes right.
	/// </summary>
	public void SetShowWeaponPrefab(GameObject[] prefabs,int thingid){
		for (int i = 0; i < oldPrefabs.Length; i++) {
			if (oldPrefabs[i] != null) {
				GameHelper.SetActiveSafely (oldPrefabs[i], false);
			}
		}
		GameObject tempPrefab = UIObjectPool.instance.GetObjectByName (prefabs [thingid], leftPrefabParent, true, true, Vector3.zero, false);
		GameHelper.SetActiveSafely (tempPrefab, true);
		oldPrefabs [0] = tempPrefab;

		GameObject tempPrefab2 = UIObjectPool.instance.GetObjectByName (prefabs [thingid+WeaponDataMgr.instance.allWeaponProperties.Count], rightPrefabParent, true, true, Vector3.zero, false);
		GameHelper.SetActiveSafely (tempPrefab2, true);
		oldPrefabs [1] = tempPrefab2;

		if (!allPrefabs.Contains (tempPrefab)) {
			allPrefabs.Add (tempPrefab);
		}
		if (!allPrefabs.Contains (tempPrefab2)) {
			allPrefabs.Add (tempPrefab2);
		}
	}

	/// <summary>
	/// Only hides the weapon models; the item strip is built separately.
	/// </summary>
	public void SetShowPrefab(){
		for (int i = 0; i < oldPrefabs.Length; i++) {
			if (oldPrefabs[i] != null) {
				GameHelper.SetActiveSafely (oldPrefabs[i], false);
			}
		}
	}

	/// <summary>
	/// Builds the item strip and sets itemId to curtempid. Mounts list one fewer than the
	/// dictionary count, and keys 0 to itemcount-1 must exist. Example: with 3 pooled cells and 5
	/// items, cells 0 to 2 are refreshed and two new cells are created; with 5 pooled cells and 3
	/// items, cells 3 and 4 are hidden.
	/// </summary>
	public void SetShowItem<T>(Dictionary<int,T> dic,int curid,int curtempid) where T : BaseProperty {
		int itemcount = 0;
		if (typeId == 2) {
			itemcount = dic.Count - 1;
		}else {
			itemcount = dic.Count;
		}
		itemId = curtempid;
		// The item panel is activated before SetControlItemView sizes it for itemcount.
		GameHelper.SetActiveSafely(itemPanel.gameObject,true);
		itemPanel.SetControlItemView (itemcount,itemId);
		if (tempItems.Count <= itemcount) {
			for (int i = 0; i < tempItems.Count; i++) {
				ItemElement tempch = tempItems [i].GetComponent<ItemElement> ();
				GameHelper.SetActiveSafely (tempItems [i], true);
				tempch.indexId = i;
				tempch.SetItemInfo (LItemManager.Instance.GetItem(dic [i].itemId).spriteName,SetJudgeItemIsBuied(i),typeId);
			}
			for (int i = tempItems.Count; i < itemcount; i++) {
				GameObject tempObj = UIObjectPool.instance.GetObjectByName (itemPrefab, itemParent, true, true, Vector3.zero, true);
				tempObj.transform.localScale = Vector3.one;
				ItemElement tempch = tempObj.GetComponent<ItemElement> ();
				tempch.indexId = i;
				tempch.SetItemInfo (LItemManager.Instance.GetItem(dic [i].itemId).spriteName, SetJudgeItemIsBuied(i),typeId);
				tempItems.Add (tempObj);
			}
		}else {
			for (int i = 0; i < itemcount; i++) {
				ItemElement tempch = tempItems [i].GetComponent<ItemElement> ();
				GameHelper.SetActiveSafely (tempItems [i], true);
				tempch.indexId = i;
				tempch.SetItemInfo (LItemManager.Instance.GetItem(dic [i].itemId).spriteName,SetJudgeItemIsBuied(i),typeId);
			}
			for (int i = itemcount; i < tempItems.Count; i++) {
				GameHelper.SetActiveSafely (tempItems [i], false);
			}
		}
		// On entry, the strip starts 200 units low and slides up over 0.3 s. The selected cell's
		// light effect is set beforehand, and the selection effects are turned on only when the
		// move ends.
		if (enterThisPanel) {
			for (int i = 0; i < itemcount; i++) {
				ItemElement tempch = tempItems [i].GetComponent<ItemElement> ();
				GameHelper.SetActiveSafely (tempch.selectedEffect, false);
				if (tempch.indexId == itemId) {
					GameHelper.SetActiveSafely (tempch.selectedLightEffect, true);
				}else {
					GameHelper.SetActiveSafely (tempch.selectedLightEffect, false);
				}
			}		
			itemPanel.transform.localPosition = itemPanelOriginPos + new Vector3 (0,-200,0);
			itemPanel.transform.DOLocalMoveY (itemPanelOriginPos.y,0.3f).OnComplete (() => {
				for (int i = 0; i < itemcount; i++) {
					ItemElement tempch = tempItems [i].GetComponent<ItemElement> ();
					GameHelper.SetActiveSafely (tempch.selectedEffect, true);
				}
			});
		}else {
			for (int i = 0; i < itemcount; i++) {
				ItemElement tempch = tempItems [i].GetComponent<ItemElement> ();
				if (tempch.indexId == itemId) {
					// Switching the effect off and then on restarts it on the newly selected cell.
					GameHelper.SetActiveSafely (tempch.selectedEffect, false);
					GameHelper.SetActiveSafely (tempch.selectedEffect, true);
					GameHelper.SetActiveSafely (tempch.selectedLightEffect, true);
				}else {
					GameHelper.SetActiveSafely (tempch.selectedEffect, false);
					GameHelper.SetActiveSafely (tempch.selectedLightEffect, false);
				}
			}	
		}
		// Must run after itemId is set above, because it indexes tempItems with it.
		SetItemSelectedEffect ();
	}

	/// <summary>
	/// A negative id (nothing selected) hides the previous panel and the power display, then
	/// returns without showing go. Otherwise go replaces the previous panel and its stats are
	/// refreshed for thingid.
	/// </summary>
	public void SetShowProperty(GameObject go,int thingid){
		if (thingid < 0) {
			if (oldPropertyPanel != null) {
				GameHelper.SetActiveSafely (oldPropertyPanel,false);
				GameHelper.SetActiveSafely (totalPowerObj,false);
			}
			return;
		}
		if (oldPropertyPanel != null && oldPropertyPanel != go) {
			GameHelper.SetActiveSafely (oldPropertyPanel,false);
		}
		oldPropertyPanel = go;
		GameHelper.SetActiveSafely (go,true);
		GameHelper.SetActiveSafely (totalPowerObj,true);
		go.GetComponent<BasePropertyPanel> ().SetRefreshProperty (thingid);
	}

	/// <summary>
	/// Tapping the item already viewed calls SetCurItemCanBeDischarge, which unequips it if it is
	/// owned and equipped; the method then returns. Only an owned but unequipped item falls through
	/// and is equipped again. Tapping another item equips it at once when owned, then updates the
	/// preview id, property panel, unlock button, scene and power.
	/// </summary>
	public void SetSelectItem(int indexid){
		if (itemId == indexid && SetCurItemCanBeDischarge ()) {
			return;
		}
		autoEquipThingWhenToNextPanel = true;

		MusicMgr.instance.SetPlayMusic (MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundPageTurn],MusicType.Sound,false);
		itemId = indexid;
		SetShowSlideBtn ();
		if (SetJudgeItemIsBuied (itemId)) {
			SetEquipThing ();
		}
		switch (typeId) {
		case 0:
			PetDataMgr.instance.curTempPetId = indexid;
			SetShowProperty (petPropertyPanel, PetDataMgr.instance.curTempPetId);
			break;
		case 1:
			WingDataMgr.instance.curTempWingId = indexid;
			SetShowProperty (wingPropertyPanel, WingDataMgr.instance.curTempWingId);
			break;
		case 2:
			MountDataMgr.instance.curTempMountId = indexid;
			SetShowProperty (mountPropertyPanel, MountDataMgr.instance.curTempMountId);
			break;
		case 3:
			break;
		case 4:
			SetRefreshPackageThing ();
			SetShowProperty (packagePropertyPanel, itemId);
			break;
		default:
			break;
		}
		SetShowRightBtn(indexid);
		SceneAndCameraManager.instance.SetChangeEquipment (typeId,indexid);
		SetShowTotalPower ();
	}

	/// <summary>
	/// Returns false only for an owned pet, wing or mount that is not the equipped one. When it is
	/// the equipped one, it is discharged first and true is returned. Unowned items and categories
	/// 3 and 4 return true.
	/// </summary>
	public bool SetCurItemCanBeDischarge(){
		switch (typeId) {
		case 0:
			if (SetJudgeItemIsBuied (itemId)) {
				if (PetDataMgr.instance.curPetId != itemId) {
					return false;
				}else {
					SetDischargeThing ();
					return true;
				}
			}
			return true;
		case 1:
			if (SetJudgeItemIsBuied (itemId)) {
				if (WingDataMgr.instance.curWingId != itemId) {
					return false;
				}else {
					SetDischargeThing ();
					return true;
				}
			}
			return true;
		case 2:
			if (SetJudgeItemIsBuied (itemId)) {
				if (MountDataMgr.instance.curMountId != itemId) {
					return false;
				}else {
					SetDischargeThing ();
					return true;
				}
			}
			return true;
		case 3:
			return true;
		case 4:
			return true;
		default:
			return true;
		}
	}

	/// <summary>
	/// Does nothing during the entrance animation, because SetShowTypeBtns animates the buttons
	/// then. Otherwise it kills the old button's tweens and restores its sprite, scale and origin
	/// position, then grows the new button to 1.2 and moves it 50 units right of its origin.
	/// </summary>
	void SetTypeSelectedEffect(int typeid){
		if (enterThisPanel) {
			return;
		}
		string oldImg = GetOldTypeBtnImg (oldTypeSelectedId);
		string curImg = GetCurTypeBtnImg (typeid);

		// Turning the effect off and then on restarts it.
		GameHelper.SetActiveSafely (typeBtnEffects [typeid], false);
		GameHelper.SetActiveSafely (typeBtnEffects [typeid], true);
		if (oldTypeSelectedId != typeid) {
			GameHelper.SetSprite (typeBtns [oldTypeSelectedId].GetComponent<Image> (),oldImg);
			typeBtns [oldTypeSelectedId].transform.DOKill ();
			typeBtns [oldTypeSelectedId].transform.localScale = Vector3.one;
			typeBtns [oldTypeSelectedId].transform.localPosition = typeBtnsOriginPos [oldTypeSelectedId];
		}
		GameHelper.SetSprite (typeBtns [typeid].GetComponent<Image> (), curImg);
		typeBtns [typeid].transform.DOScale (1.2f, 0.1f).SetEase(Ease.OutBack);
		typeBtns [typeid].transform.DOLocalMoveX (typeBtnsOriginPos [typeid].x +50, 0.2f);
		oldTypeSelectedId = typeid;
	}

	/// <summary>
	/// With no selection, the last highlight is reset to normal and the method stops. Otherwise the
	/// previous cell's tween is killed and its scale and sprite reset, and the new cell scales to
	/// 1.3 with the selected sprite.
	/// </summary>
	void SetItemSelectedEffect(){
		if (itemId < 0) {
			if (oldItemSelectedImg != null) {
				oldItemSelectedImg.transform.localScale = Vector3.one;
				GameHelper.SetSprite (oldItemSelectedImg,"ItemNormalBackImg");
			}
			return;
		}
		if (oldItemSelectedImg != null && oldItemSelectedImg != tempItems [itemId].GetComponent<ItemElement> ().itemSelectedImg) {
			oldItemSelectedImg.transform.DOKill ();
			oldItemSelectedImg.transform.localScale = Vector3.one;
			GameHelper.SetSprite (oldItemSelectedImg, "ItemNormalBackImg");
		}
		ItemElement ch = tempItems [itemId].GetComponent<ItemElement> ();
		ch.itemSelectedImg.transform.DOScale (1.3f, 0.2f).SetEase(Ease.OutBack);
		GameHelper.SetSprite (ch.itemSelectedImg, "ItemSelectedBackImg");
		oldItemSelectedImg = tempItems [itemId].GetComponent<ItemElement> ().itemSelectedImg;
	}

	/// <summary>
	/// Reads the price for one unit from the pay config. When owned fragments cover the first
	/// fragment cost, the price is hidden and the complex text shown. Otherwise isLooseUI picks the
	/// buy button style and the price is drawn. Example: owning 3 of 5 fragments shows "3/5" and
	/// the price, while owning 5 hides the price.
	/// </summary>
	public void SetShowThingPrice(int itemid){
		LPayItem item = LPaymentConfigManager.GetPayConfigItem (itemid, 1, DealPayReason.购买,true);
		if (item.priceInFragments != null) {
			if (item.priceInFragments [0].Count > 0) {
				GameHelper.SetActiveSafely (fragmentObj, true);
				LItem tempItem = LItemManager.Instance.GetItem (item.priceInFragments [0].itemId);
				GameHelper.SetSprite (fragmentImg, tempItem.spriteName);
				fragmentName.text = tempItem.name;
				fragmentText.text = LItemManager.Instance.GetItem (item.priceInFragments [0].itemId).Count + "/" + item.priceInFragments [0].Count;
			}
			// Only the first fragment cost entry is checked.
			if (LItemManager.Instance.GetItem (item.priceInFragments [0].itemId).Count >= item.priceInFragments [0].Count) {
				GameHelper.SetActiveSafely (priceObj, false);
				GameHelper.SetActiveSafely (unlockComplexText.gameObject, true);
				GameHelper.SetActiveSafely (unlockChildText, false);
				GameHelper.SetActiveSafely (unlocakLooseImg, false);
			}else {
				GameHelper.SetActiveSafely (unlockComplexText.gameObject, false);
				if (ShowBtUI.instance.isLooseUI) {
					GameHelper.SetActiveSafely (unlockChildText, false);
					GameHelper.SetActiveSafely (unlocakLooseImg, true);
					SetShowAppropriateBuyBtn (unlocakLooseImg);
				} else {
					GameHelper.SetActiveSafely (unlockChildText, true);
					GameHelper.SetActiveSafely (unlocakLooseImg, false);
					SetShowAppropriateBuyBtn (unlockChildText);
				}
				GameHelper.SetActiveSafely (priceObj, true);
				UImgr.instance.SetShowThingPrice (priceImg, priceText, item, priceNumbers);
			}
		}else {
			// Without fragment pricing, the fragment row is hidden and only the price and buy
			// button show.
			GameHelper.SetActiveSafely (fragmentObj, false);
			GameHelper.SetActiveSafely (priceObj, true);
			GameHelper.SetActiveSafely (unlockComplexText.gameObject, false);
			if (ShowBtUI.instance.isLooseUI) {
				GameHelper.SetActiveSafely (unlockChildText, false);
				GameHelper.SetActiveSafely (unlocakLooseImg, true);
				SetShowAppropriateBuyBtn (unlocakLooseImg);
			} else {
				GameHelper.SetActiveSafely (unlockChildText, true);
				GameHelper.SetActiveSafely (unlocakLooseImg, false);
				SetShowAppropriateBuyBtn (unlockChildText);
			}
			UImgr.instance.SetShowThingPrice (priceImg, priceText, item, priceNumbers);
		}
	}

	/// <summary>
	/// An owned item (count above 0) hides the fragment row and the unlock button; an unowned one
	/// shows the unlock button with its price.
	/// </summary>
	void SetShowBtn(int itemid,int curid,int tempid){
		if (LItemManager.Instance.GetItem (itemid).Count > 0) {
			GameHelper.SetActiveSafely (fragmentObj, false);
			GameHelper.SetActiveSafely (unlockBtn, false);
			SetShowAppropriateBuyBtn (unlockChildText);
		}else {
			GameHelper.SetActiveSafely (unlockBtn, true);
			SetShowThingPrice (itemid);
		}
	}

	/// <summary>
	/// The package view places the price and buy button at the second anchor pair and shows only
	/// the name image whose index equals itemId. Other categories use the first anchor pair and
	/// hide every name image.
	/// </summary>
	void SetShowAppropriateBuyBtn(GameObject buyImg){
		if (typeId == 4) {
			priceObj.transform.position = priceImgTrans [1].position;
			buyImg.transform.position = buyImgTrans [1].position;
			for (int i = 0; i < packageNameImgs.Length; i++) {
				if (i != itemId) {
					GameHelper.SetActiveSafely (packageNameImgs [i], false);
				}else {
					GameHelper.SetActiveSafely (packageNameImgs [i], true);
				}
			}
		}else {
			priceObj.transform.position = priceImgTrans [0].position;
			buyImg.transform.position = buyImgTrans [0].position;
			for (int i = 0; i < packageNameImgs.Length; i++) {
				GameHelper.SetActiveSafely (packageNameImgs [i], false);
			}
		}
	}

	/// <summary>
	/// Sets the unlock button state for the item at indexid. A mount with a negative preview id
	/// gets no unlock button, and weapons never show one. Packages check ownership through
	/// PackageDataMgr instead of item counts.
	/// </summary>
	public void SetShowRightBtn(int indexid){
		switch (typeId) {
		case 0:
			SetShowBtn (tempPetProperty[indexid].itemId,PetDataMgr.instance.curPetId,PetDataMgr.instance.curTempPetId);
			break;
		case 1:
			SetShowBtn (tempWingProperty [indexid].itemId,WingDataMgr.instance.curWingId,WingDataMgr.instance.curTempWingId);
			break;
		case 2:
			if (MountDataMgr.instance.curTempMountId > -1) {
					SetShowBtn (tempMountProperty [indexid].itemId, MountDataMgr.instance.curMountId, MountDataMgr.instance.curTempMountId);
			} else {
				GameHelper.SetActiveSafely (unlockBtn, false);
				SetShowAppropriateBuyBtn (unlockChildText);
			}
			break;
		case 3:
			GameHelper.SetActiveSafely (fragmentObj, false);
			GameHelper.SetActiveSafely (unlockBtn, false);
			break;
		case 4:
			GameHelper.SetActiveSafely (fragmentObj, false);
			if (PackageDataMgr.instance.SetJudgePackageIsHave (indexid)) {
				GameHelper.SetActiveSafely (unlockBtn, false);
				SetShowAppropriateBuyBtn (unlockChildText);
			}else {
				SetShowThingPrice (tempPackageProperty[indexid].itemId);
				GameHelper.SetActiveSafely (unlockBtn, true);
				SetShowAppropriateBuyBtn (unlockChildText);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Second step of the flagged-user purchase. It buys tempBuyItemCount of item tempBuyItemId
	/// through the SDK, and on success OnBuyActionResult buys the actual pet, wing or mount.
	/// </summary>
	void SetUnlockAction(){
		UImgr.instance.SetBuyThingPassSDK (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, false,OnBuyActionResult);
	}

	void OnBuyActionResult(PayResult result,int param1,int payType){
		if (result.code == PayResultCode.计费成功) {
			// Only the three item categories continue; any other typeId ends here.
			switch (typeId) {
			case 0:
				UImgr.instance.SetBuyThingPassSDK (tempPetProperty [itemId].itemId, 1, true, OnBuyPetResult);
				break;
			case 1:
				UImgr.instance.SetBuyThingPassSDK (tempWingProperty [itemId].itemId, 1, true, OnBuyWingResult);
				break;
			case 2:
				UImgr.instance.SetBuyThingPassSDK (tempMountProperty [itemId].itemId, 1, true, OnBuyMountResult);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Stores the current total power in UImgr before buying. For pet, wing and mount, a flagged
	/// user who is short of item 1 goes through special billing that chains into SetUnlockAction.
	/// Everyone else buys directly, and the matching OnBuy…Result callback equips the item.
	/// Packages use Role special billing for flagged users.
	/// </summary>
	public void SetUnlockThing(){
		UImgr.instance.oldTotalPower = UImgr.instance.GetCurTotalPower (CurTypeOfPower.None);
		switch (typeId) {
		case 0:
			LPayItem item = LPaymentConfigManager.GetPayConfigItem (tempPetProperty [itemId].itemId, 1, DealPayReason.购买, false);
			if (item.priceInDiamond > LItemManager.Instance.GetItem (1).Count) {
				if (UImgr.instance.isSpecialUser) {
					UImgr.instance.tempBuyItemId = 1;
					UImgr.instance.tempBuyItemCount = item.priceInLess;
					UImgr.instance.SetTempConsumeInfo (ConsumeType.Buy, tempPetProperty [itemId].itemId);
					UImgr.instance.SetSpecialBuyThing (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount,SpecialBillintType.Shop, SetUnlockAction);
				} else {
					UImgr.instance.SetBuyThingPassSDK (tempPetProperty [itemId].itemId, 1, true, OnBuyPetResult);
				}
			} else {
				UImgr.instance.SetBuyThingPassSDK (tempPetProperty [itemId].itemId, 1, true, OnBuyPetResult);
			}
			break;
		case 1:
			// The item variable declared in case 0 is in scope for the whole switch block, so it
			// is reassigned here.
			item = LPaymentConfigManager.GetPayConfigItem (tempWingProperty [itemId].itemId, 1, DealPayReason.购买, false);
			if (item.priceInDiamond > LItemManager.Instance.GetItem (1).Count) {
				if (UImgr.instance.isSpecialUser) {
					UImgr.instance.tempBuyItemId = 1;
					UImgr.instance.tempBuyItemCount = item.priceInLess;
					UImgr.instance.SetTempConsumeInfo (ConsumeType.Buy, tempWingProperty [itemId].itemId);
					UImgr.instance.SetSpecialBuyThing (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop, SetUnlockAction);
				} else {
					UImgr.instance.SetBuyThingPassSDK (tempWingProperty [itemId].itemId, 1, true, OnBuyWingResult);
				}
			} else {
				UImgr.instance.SetBuyThingPassSDK (tempWingProperty [itemId].itemId, 1, true, OnBuyWingResult);
			}
			break;
		case 2:
			item = LPaymentConfigManager.GetPayConfigItem (tempMountProperty [itemId].itemId, 1, DealPayReason.购买, false);
			if (item.priceInDiamond > LItemManager.Instance.GetItem (1).Count) {
				if (UImgr.instance.isSpecialUser) {
					UImgr.instance.tempBuyItemId = 1;
					UImgr.instance.tempBuyItemCount = item.priceInLess;
					UImgr.instance.SetTempConsumeInfo (ConsumeType.Buy, tempMountProperty [itemId].itemId);
					UImgr.instance.SetSpecialBuyThing (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount, SpecialBillintType.Shop, SetUnlockAction);
				} else {
					UImgr.instance.SetBuyThingPassSDK (tempMountProperty [itemId].itemId, 1, true, OnBuyMountResult);
				}
			} else {
				UImgr.instance.SetBuyThingPassSDK (tempMountProperty [itemId].itemId, 1, true, OnBuyMountResult);
			}
			break;
		case 4:
			if (UImgr.instance.isSpecialUser) {
				UImgr.instance.SetSpecialBuyThing (tempPackageProperty [itemId].itemId, 1,SpecialBillintType.Role, SetBuyPackageAction);
			}else {
				SetBuyPackageAction ();
			}
			break;
		default:
			break;
		}
	}

	void SetBuyPackageAction(){
		UImgr.instance.SetBuyThingPassSDK (tempPackageProperty [itemId].itemId, 1, true, OnBuyPackageResult);
	}

	/// <summary>
	/// Writes itemId as both the previewed and the equipped id and swaps the scene model; mounts
	/// use the immediate swap. itemId must be a valid index into tempItems. Weapons and packages
	/// are left untouched.
	/// </summary>
	public void SetEquipThing(){
		switch (typeId) {
		case 0:
			tempItems [itemId].GetComponent<ItemElement> ().SetShowHaveImg (false);
			PetDataMgr.instance.curTempPetId = itemId;
			PetDataMgr.instance.curPetId = PetDataMgr.instance.curTempPetId;
			SceneAndCameraManager.instance.SetChangePet (PetDataMgr.instance.curPetId);
			break;
		case 1:
			tempItems [itemId].GetComponent<ItemElement> ().SetShowHaveImg (false);
			WingDataMgr.instance.curTempWingId = itemId;
			WingDataMgr.instance.curWingId = WingDataMgr.instance.curTempWingId;
			SceneAndCameraManager.instance.SetChangeWing (WingDataMgr.instance.curWingId);
			break;
		case 2:
			tempItems [itemId].GetComponent<ItemElement> ().SetShowHaveImg (false);
			MountDataMgr.instance.curTempMountId = itemId;
			MountDataMgr.instance.curMountId = MountDataMgr.instance.curTempMountId;
			SceneAndCameraManager.instance.SetChangeMountImme (itemId);
			break;
		case 3:
			break;
		case 4:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// -1 means nothing is equipped. Clearing autoEquipThingWhenToNextPanel stops SetNextState from
	/// equipping the viewed item again.
	/// </summary>
	public void SetDischargeThing(){
		switch (typeId) {
		case 0:
			PetDataMgr.instance.curPetId = -1;
			SceneAndCameraManager.instance.SetChangePet (PetDataMgr.instance.curPetId);
			break;
		case 1:
			WingDataMgr.instance.curWingId = -1;
			SceneAndCameraManager.instance.SetChangeWing (WingDataMgr.instance.curWingId);
			break;
		case 2:
			MountDataMgr.instance.curMountId = -1;
			SceneAndCameraManager.instance.SetDischargeMount ();
			break;
		case 3:
			break;
		case 4:
			break;
		default:
			break;
		}
		autoEquipThingWhenToNextPanel = false;
	}

	/// <summary>
	/// Any result other than success is ignored, here and in the other OnBuy…Result callbacks.
	/// </summary>
	void OnBuyPetResult(PayResult result,int param1,int payType){
		if (result.code == PayResultCode.计费成功) {
			GetPetFunc ();
		}
	}

	/// <summary>
	/// Equips the pet, refreshes its stats and hides the fragment row. If the purchase came from
	/// SetNextState, navigation is handed to UImgr instead of running now. The gain panel then
	/// opens for the equipped pet.
	/// </summary>
	void GetPetFunc(){
		SetEquipThing ();
		PetPropertyPanel.instance.SetRefreshProperty (itemId);
		GameHelper.SetActiveSafely (fragmentObj, false);
		if (isAutoToNextPanel) {
			isAutoToNextPanel = false;
			UImgr.instance.autoToNextPanel = SetAutoToNextPanel;
		}
		GainThingPanel.SetOpenSelf (PetDataMgr.instance.GetCurPetData ().itemId,1);
	}

	void OnBuyWingResult(PayResult result,int param1,int payType){
		if (result.code == PayResultCode.计费成功) {
			GetWingFunc ();
		}
	}

	void GetWingFunc(){
		SetEquipThing ();
		WingPropertyPanel.instance.SetRefreshProperty (itemId);
		GameHelper.SetActiveSafely (fragmentObj, false);
		if (isAutoToNextPanel) {
			isAutoToNextPanel = false;
			UImgr.instance.autoToNextPanel = SetAutoToNextPanel;
		}
		GainThingPanel.SetOpenSelf (WingDataMgr.instance.GetCurWingData ().itemId,1);
	}

	void OnBuyMountResult(PayResult result,int param1,int payType){
		if (result.code == PayResultCode.计费成功) {
			GetMountFunc ();
		}
	}

	void GetMountFunc(){
		SetEquipThing ();
		MountPropertyPanel.instance.SetRefreshProperty (itemId);
		GameHelper.SetActiveSafely (fragmentObj, false);
		if (isAutoToNextPanel) {
			isAutoToNextPanel = false;
			UImgr.instance.autoToNextPanel = SetAutoToNextPanel;
		}
		GainThingPanel.SetOpenSelf (MountDataMgr.instance.GetCurMountData ().itemId,1);
	}

	/// <summary>
	/// Packages get no equip step here; SetRefreshPackage writes the equipped ids and opens the
	/// gain panels.
	/// </summary>
	void OnBuyPackageResult(PayResult result,int param1,int payType){
		if (result.code == PayResultCode.计费成功) {
			SetRefreshPackage ();
			if (isAutoToNextPanel) {
				isAutoToNextPanel = false;
				UImgr.instance.autoToNextPanel = SetAutoToNextPanel;
			}
		}
	}

	/// <summary>
	/// Refreshes only when the changed item is the one being viewed. A mount with no selection uses
	/// -1 so the dictionary is not indexed with it, while weapons and packages keep 0.
	/// </summary>
	void OnItemCountChangeEvent(object sender,LGameEvent evt){
		LItemCountChangeEvent e = (LItemCountChangeEvent)evt;
		//判断装备是否由无变有
		int buyItemId = 0;
		switch (typeId) {
		case 0:
			buyItemId = tempPetProperty [itemId].itemId;
			break;
		case 1:
			buyItemId = tempWingProperty [itemId].itemId;
			break;
		case 2:
			buyItemId = itemId < 0 ? -1 : tempMountProperty [itemId].itemId;
			break;
		case 3:
			break;
		default:
			break;
		}
		if (e.itemId == buyItemId) {
			SetRefresh ();
		}
	}

	/// <summary>
	/// Hides the unlock button once the viewed item has been gained.
	/// </summary>
	void SetRefresh(){
		GameHelper.SetActiveSafely (unlockBtn, false);
		SetShowAppropriateBuyBtn (unlockChildText);
	}

	/// <summary>
	/// Previews a package. The character is reset to the equipped one, and each contained mount,
	/// pet and wing is found by item id and shown as the preview. A negative id in the package
	/// shows nothing for that slot. The first matching index is used; if none matches, that preview
	/// id keeps its value.
	/// </summary>
	public void SetRefreshPackageThing(){
		//设置宠物，坐骑，翅膀，角色
		PlayerDataMgr.instance.curTempPlayerId = PlayerDataMgr.instance.curPlayerId;
		SceneAndCameraManager.instance.SetChangeRole (PlayerDataMgr.instance.curTempPlayerId);
		if (tempPackageProperty [itemId].mountId < 0) {
			MountDataMgr.instance.curTempMountId = -1;
			SceneAndCameraManager.instance.SetChangeMountImme (-1);
		} else {
			for (int i = 0; i < tempMountProperty.Count; i++) {
				if (tempMountProperty [i].itemId == tempPackageProperty [itemId].mountId) {
					MountDataMgr.instance.curTempMountId = i;
					SceneAndCameraManager.instance.SetChangeMountImme (i);
					break;
				}
			}
		}

		if (tempPackageProperty [itemId].petId < 0) {
			PetDataMgr.instance.curTempPetId = -1;
			SceneAndCameraManager.instance.SetChangePet (-1);
		} else {
			for (int i = 0; i < tempPetProperty.Count; i++) {
				if (tempPetProperty [i].itemId == tempPackageProperty [itemId].petId) {
					PetDataMgr.instance.curTempPetId = i;
					SceneAndCameraManager.instance.SetChangePet (i);
					break;
				}
			}
		}

		if (tempPackageProperty [itemId].wingId < 0) {
			WingDataMgr.instance.curTempWingId = -1;
			SceneAndCameraManager.instance.SetChangeWing (-1);
		} else {
			for (int i = 0; i < tempWingProperty.Count; i++) {
				if (tempWingProperty [i].itemId == tempPackageProperty [itemId].wingId) {
					WingDataMgr.instance.curTempWingId = i;
					SceneAndCameraManager.instance.SetChangeWing (i);
					break;
				}
			}
		}
	}

	/// <summary>
	/// After a package purchase, writes the equipped id for each contained item found by item id
	/// (first match). It then opens a gain panel for each slot whose package id is greater than 0
	/// and redraws the power display.
	/// </summary>
	void SetRefreshPackage(){
		GameHelper.SetActiveSafely (unlockBtn, false);
		SetShowAppropriateBuyBtn (unlockChildText);
		for (int i = 0; i < tempPetProperty.Count; i++) {
			if (tempPetProperty [i].itemId == tempPackageProperty [itemId].petId) {
				PetDataMgr.instance.curPetId = i;
				break;
			}
		}

		for (int i = 0; i < tempMountProperty.Count; i++) {
			if (tempMountProperty [i].itemId == tempPackageProperty [itemId].mountId) {
				MountDataMgr.instance.curMountId = i;
				break;
			}
		}

		for (int i = 0; i < tempWingProperty.Count; i++) {
			if (tempWingProperty [i].itemId == tempPackageProperty [itemId].wingId) {
				WingDataMgr.instance.curWingId = i;
				break;
			}
		}

		if (tempPackageProperty [itemId].mountId > 0) {
			GainThingPanel.SetOpenSelf (MountDataMgr.instance.GetMountData (MountDataMgr.instance.curMountId).itemId, 1);
		} 

		if (tempPackageProperty [itemId].petId > 0) {
			GainThingPanel.SetOpenSelf (PetDataMgr.instance.GetPetData (PetDataMgr.instance.curPetId).itemId, 1);
		}

		if (tempPackageProperty [itemId].wingId > 0) {
			GainThingPanel.SetOpenSelf (WingDataMgr.instance.GetWingData (WingDataMgr.instance.curWingId).itemId, 1);
		}
		SetShowTotalPower ();
	}

	/// <summary>
	/// GetSlideLeftIndex stores the next index in nextSlideIndexId, wrapping to 0 past the end:
	/// with 5 items, itemId 4 goes to 0. When the strip's right button is visible and the target
	/// index is 5 or more, the strip scrolls. The cell's own SetSelectItem does the selection.
	/// </summary>
	public void SetSlideLeft(){		//往图片序列右滑动，即往左边看
		if (tempItemCount == 0) {
			return;
		}
		MusicMgr.instance.SetPlayMusic (MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundPageTurn],MusicType.Sound,false);
		GetSlideLeftIndex ();
		//根据条件现实其他按钮
		if (itemPanel.btnRight.activeSelf) {
			if (nextSlideIndexId-5 >= 0) {
				itemPanel.SetBtnRight ();
			}
		}
		tempItems [nextSlideIndexId].GetComponent<ItemElement> ().SetSelectItem ();
		SetShowSlideBtn ();
	}

	/// <summary>
	/// Moves to the previous index, wrapping to the last one: with 5 items, itemId 0 goes to 4.
	/// When the left button is visible, the strip scrolls if ItemPanel allows it for the category's
	/// preview id; that id stays 0 for other categories.
	/// </summary>
	public void SetSlideRight(){	//往图片序列左滑动，即往右边看
		if (tempItemCount == 0) {
			return;
		}
		MusicMgr.instance.SetPlayMusic (MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundPageTurn],MusicType.Sound,false);
		GetSlideRightIndex ();
		if (itemPanel.btnLeft.activeSelf) {
			int tempItemId = 0;
			if (typeId == 0) {
				tempItemId = PetDataMgr.instance.curTempPetId;
			} else if (typeId == 1) {
				tempItemId = WingDataMgr.instance.curTempWingId;
			} else if (typeId == 2) {
				tempItemId = MountDataMgr.instance.curTempMountId;
			}
			if (itemPanel.SetWhetherSlideCanMoveItemView (tempItemId)) {
				itemPanel.SetBtnLeft ();
			}
		}
		tempItems [nextSlideIndexId].GetComponent<ItemElement> ().SetSelectItem ();
		SetShowSlideBtn ();
	}

	public void SetSlideZone(float angle_y){
		SceneAndCameraManager.instance.SetCameraParentAngle(angle_y);
	}

	/// <summary>
	/// Shared result of the two index helpers. It must be set before tempItems is indexed with it.
	/// </summary>
	int nextSlideIndexId=0;
	int GetSlideLeftIndex(){
		if (itemId + 1 > tempItemCount - 1) {
			nextSlideIndexId = 0;
		} else {
			nextSlideIndexId = itemId + 1;
		}
		return nextSlideIndexId;
	}

	int GetSlideRightIndex(){
		if (itemId - 1 < 0) {
			nextSlideIndexId = tempItemCount - 1;
		} else {
			nextSlideIndexId = itemId - 1;
		}
		return nextSlideIndexId;
	}

	/// <summary>
	/// Both slide buttons show only when the category has items and one of them is selected.
	/// </summary>
	void SetShowSlideBtn(){
		if (tempItemCount > 0) {
			GameHelper.SetActiveSafely (btnRightSlide, true);
			GameHelper.SetActiveSafely (btnLeftSlide, true);
		}else {
			GameHelper.SetActiveSafely (btnLeftSlide, false);
			GameHelper.SetActiveSafely (btnRightSlide, false);
		}
		if (itemId < 0) {
			GameHelper.SetActiveSafely (btnLeftSlide, false);
			GameHelper.SetActiveSafely (btnRightSlide, false);
		}
	}

	float LastMousePositionX;
	/// <summary>
	/// Stops the camera tween and records the starting x. On Android, only a single touch is
	/// tracked.
	/// </summary>
	public void SetBeginDrag(BaseEventData baseEventData) {
		SceneAndCameraManager.instance.SetResetCameraTween();

		if (Application.platform == RuntimePlatform.Android) {
			if (Input.touchCount == 1)
			{
				LastMousePositionX = Input.GetTouch(0).position.x;
			}
		} else {
			LastMousePositionX = Input.mousePosition.x;
		}
	}

	/// <summary>
	/// Rotates the camera by one fifth of the horizontal move since the last event, so dragging 100
	/// pixels passes 20. The position is saved each time so the delta is per event, not cumulative.
	/// </summary>
	public void SetDraging(BaseEventData baseEventData) {
		float distanceX = 0;
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.touchCount == 1)
			{
				distanceX = Input.GetTouch(0).position.x - LastMousePositionX;
				SetSlideZone(distanceX/5);
				LastMousePositionX = Input.GetTouch(0).position.x;
			}
		} else {
			distanceX = Input.mousePosition.x - LastMousePositionX;
			SetSlideZone(distanceX/5);
			LastMousePositionX = Input.mousePosition.x;

		}
	}

	public void SetEndDrag(BaseEventData baseEventData) {
		// Lets SceneAndCameraManager reset the camera angle once dragging stops.
		SceneAndCameraManager.instance.SetResetCameraAngle();
	}

	/// <summary>
	/// Compares the active category's power with the None power, and shows the arrow only when the
	/// category value is higher. The digit list from SetAnalysisNumber is drawn into
	/// totalPowerImgs, one image per entry, so that array must be at least as long as the list.
	/// </summary>
	public void SetShowTotalPower(){
		int totalPower = 0;
		switch (typeId) {
		case 0:
			totalPower = UImgr.instance.GetCurTotalPower (CurTypeOfPower.Pet);
			break;
		case 1:
			totalPower = UImgr.instance.GetCurTotalPower (CurTypeOfPower.Wing);
			break;
		case 2:
			totalPower = UImgr.instance.GetCurTotalPower (CurTypeOfPower.Mount);
			break;
		case 3:
			totalPower = UImgr.instance.GetCurTotalPower (CurTypeOfPower.None);
			break;
		case 4:
			totalPower = UImgr.instance.GetCurTotalPower (CurTypeOfPower.Package);
			break;
		}
		//比较当前战力和历史战力的大小
		int oldTotalPower = UImgr.instance.GetCurTotalPower (CurTypeOfPower.None);
		if (totalPower > oldTotalPower) {
			GameHelper.SetActiveSafely (powerUpArrow, true);
		} else {
			GameHelper.SetActiveSafely (powerUpArrow, false);
		}
		List<int> tempValues = UImgr.instance.SetAnalysisNumber (totalPower);
		bool isAllZero = true;
		// Zero entries before the first non-zero one are hidden and later zeros are drawn.
		// Example: [0,0,3,0,7] hides two images and shows sprites "0003", "0000" and "0007". A
		// list of only zeros hides every image.
		for (int i = 0; i < tempValues.Count; i++) {
			if (tempValues [i] == 0) {
				if (isAllZero) {
					GameHelper.SetActiveSafely (totalPowerImgs [i].gameObject, false);
				}else {
					isAllZero = false;
					GameHelper.SetActiveSafely (totalPowerImgs [i].gameObject, true);
					GameHelper.SetSprite (totalPowerImgs [i], "000" + tempValues [i]);
				}
			}else {
				isAllZero = false;
				GameHelper.SetActiveSafely (totalPowerImgs [i].gameObject, true);
				GameHelper.SetSprite (totalPowerImgs [i], "000" + tempValues [i]);
			}
		}
	}

	/// <summary>
	/// An item counts as owned when the entry's item id has a count above zero. Packages always
	/// report false here, and weapons fall through to false.
	/// </summary>
	public bool SetJudgeItemIsBuied(int itemid){
		switch (typeId) {
		case 0:
			if (LItemManager.Instance.GetItem(tempPetProperty [itemid].itemId).Count > 0) {
				return true;
			}else {
				return false;
			}
		case 1:
			if (LItemManager.Instance.GetItem(tempWingProperty [itemid].itemId).Count > 0) {
				return true;
			}else {
				return false;
			}
		case 2:
			if (LItemManager.Instance.GetItem(tempMountProperty [itemid].itemId).Count > 0) {
				return true;
			}else {
				return false;
			}
		case 4:
			return false;
		default:
			break;
		}
		return false;
	}

	/// <summary>
	/// For pet, wing and mount, compares the equipped id with the itemId field; other categories
	/// return false.
	/// </summary>
	public bool SetJudgeCurItemIsEquiped(int itemid){
		switch (typeId) {
		case 0:
			if (PetDataMgr.instance.curPetId != itemId) {
				return false;
			} else {
				return true;
			}
		case 1:
			if (WingDataMgr.instance.curWingId != itemId) {
				return false;
			} else {
				return true;
			}
		case 2:
			if (MountDataMgr.instance.curMountId != itemId) {
				return false;
			} else {
				return true;
			}
		default:
			return false;
		}
	}

	/// <summary>
	/// Entrance animation. It turns the effects off, kills the tweens, gives the package button its
	/// selected sprite and records it as selected, and shifts every button 200 units left. Then, in
	/// tempTypeBtns order, each button slides back with a 0.1 s pause. The first (package) button
	/// ends 50 units right of its origin at scale 1.2, matching SetTypeSelectedEffect.
	/// enterThisPanel is cleared after the fourth button's pause, before the last one slides in.
	/// </summary>
	public IEnumerator SetShowTypeBtns(){
		for (int i = 0; i < typeBtnEffects.Length; i++) {
			GameHelper.SetActiveSafely (typeBtnEffects [i], false);
		}
		int temptypeid = 0;
		for (int i = 0; i < typeBtns.Length; i++) {
			typeBtns [i].transform.DOKill ();
		}
		temptypeid = 4;
		string oldImg = GetOldTypeBtnImg (oldTypeSelectedId);
		string curImg = GetCurTypeBtnImg (temptypeid);
		if (oldTypeSelectedId != temptypeid) {
			GameHelper.SetSprite (typeBtns [oldTypeSelectedId].GetComponent<Image> (),oldImg);
		}
		GameHelper.SetSprite (typeBtns [temptypeid].GetComponent<Image> (), curImg);
		oldTypeSelectedId = temptypeid;
		for (int i = 0; i < typeBtns.Length; i++) {
			typeBtns [i].transform.localPosition = typeBtnsOriginPos [i] + new Vector3 (-200, 0, 0);
		}
		for (int i = 0; i < tempTypeBtns.Count; i++) {
			if (i == 0) {
				tempTypeBtns [i].transform.DOScale (1.2f, 0.1f).SetEase(Ease.OutBack);
				tempTypeBtns [i].transform.DOLocalMoveX (tempTypeBtns [i].transform.localPosition.x+250, 0.2f);
			} else {
				tempTypeBtns [i].transform.localScale = Vector3.one;
				tempTypeBtns [i].transform.DOLocalMoveX (tempTypeBtns [i].transform.localPosition.x+200, 0.2f);
			}
			GameHelper.SetActiveSafely (tempTypeBtnsEffect [i], true);
			yield return new WaitForSeconds (0.1f);
			if (i == tempTypeBtns.Count - 2) {
				enterThisPanel = false;
			}
		}
	}

	public void SetEnterVipPanel(){
		// Opens PackagePanel with argument 4.
		PackagePanel.SetOpenSelf (4);
	}

	/// <summary>
	/// The package button has its own sprite pair, while the other type buttons share the normal
	/// pair; GetCurTypeBtnImg below returns the selected variants.
	/// </summary>
	string GetOldTypeBtnImg(int typeid){
		if (typeid == 4) {
			return "PackageType1";
		}
		return "NormalType1";
	}

	string GetCurTypeBtnImg(int tid){
		if (tid == 4) {
			return "PackageType2";
		}
		return "NormalType2";
	}
}
