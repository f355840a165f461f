/*
 * The UI root and the session. SetOpenSelf instantiates a panel prefab of uipanels under this object
 * (the panel's Awake runs inside the call); the panels register themselves on the current-panel list
 * and the Esc action stack (a panel already on top is not added twice), and the back buttons pop and run
 * the last action, then show what is beneath (the HUD and its HP panel in a fight). It keeps the state the
 * panels share (level, mode, guide, gift and VIP flow, purchases in progress); the progress flags are
 * saved with LPlayerUtils. Purchases: a price in fragments (when there are enough of them; else the coin
 * and diamond price) is settled here through LItemManager, only an RMB price (chargeId > 0) goes through
 * LPayment. Start opens the loading screen that loads the main city and then the home screen;
 * SetBackToMainCity loads it again after a fight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UImgr : MonoBehaviour
{
	public static UImgr instance;

	/// <summary>
	/// The same scene name is loaded at Start and again by SetBackToMainCity after a fight.
	/// </summary>
	public const string mainCitySceneName = "main";	//主城场景
	/// <summary>
	/// SetAnalysisNumber returns exactly this many digits. With 6, the first divisor is 100000.
	/// </summary>
	const int powerNumberLength = 6;		//战力数字的位数
	/// <summary>
	/// Indexed by (int)SpecialBillintType in SetSpecialBuyThing, so the enum values must stay
	/// within 0 to 3 in this order. The first two types share one title.
	/// </summary>
	static readonly string[] specialBuyTitles = { "购买", "购买", "超级觉醒", "武器觉醒" };	//按SpecialBillintType

	public UIPanels uipanels;
	public Camera uiCamera;
	public GameObject[] weaponPrefabs;
	public GameObject backImgForSDK;
	[HideInInspector]
	public GameObject sceneManager;
	[HideInInspector]
	public float screenWidth;
	[HideInInspector]
	public float screenHeigth;

	/// <summary>
	/// SetExecuteEscAction uses isInFighting to choose between reshowing the top panel and
	/// refreshing the fight HUD.
	/// </summary>
	public static bool isInFighting;
	/// <summary>
	/// SetBackToMainCity sets isBackFromFight before it starts loading the main city.
	/// </summary>
	public static bool isBackFromFight;

	//界面与返回键
	public List<GameObject> curOpenedPanels = new List<GameObject>();
	public List<GameObject> tempOpenPanelList = new List<GameObject>();
	/// <summary>
	/// escActions is a stack kept beside curOpenedPanels. SetExecuteEscAction pops one entry from
	/// each together, so a panel that pushes an action should also have pushed itself.
	/// </summary>
	List<Callback_Void_Void> escActions = new List<Callback_Void_Void>();
	/// <summary>
	/// allPanels holds every instance SetOpenSelf made, hidden ones included. SetClearLimbPanels
	/// hides entries from it, and SetClearPrefabs destroys entries from it.
	/// </summary>
	List<GameObject> allPanels = new List<GameObject>();
	public bool canExecuteEsc = true;
	public bool canExecuCallBack = true;
	/// <summary>
	/// The interval is in seconds of realtimeSinceStartup, so the click guard still works while
	/// timeScale is 0.
	/// </summary>
	public float btnIntervalTime = 0.2f;
	/// <summary>
	/// -1 marks that no press has been recorded yet, so the first press always passes
	/// SetBtnPublicFunc.
	/// </summary>
	float lastBtnTime = -1f;

	//关卡与模式
	public LevelType currentLevelType = LevelType.Normal;
	public int curLevelId;
	public int curLevelSpeed;
	public float mountMaxEnergyTimes = 1f;
	public int bossLevel;
	public float obtacleDifficulty = 1f;
	/// <summary>
	/// The endless-mode tiers must be ascending, so SetAddObtacleDiffEndlessMode moves up one tier
	/// per call.
	/// </summary>
	public float[] ObtacleDifficulty = { 1f, 1.5f, 2f };
	public int gotCoinThinsLevel;
	public bool showCurRoadIndex;
	public bool isDemo;

	//引导与主界面
	[HideInInspector]
	public bool _isNeedGuide = true;
	public bool isFirstLoginGame = true;
	public bool canGetAward;
	public bool beHasShowBanHao = true;
	public bool isShowBanHao = true;
	public int dayIndex;
	public int oldDayCount;

	//礼包与VIP
	public bool autoRelive;
	public bool autoBackToMainCity;
	public bool isBuyPackageInFighting;
	public bool isOpenPackagePanelInFighting;
	public bool autoEnterPackagePanel;
	public bool saveUpgradePanelData;
	public GiftPath tempGiftPanelPath;
	public Callback_Void_Void autoToNextPanel;

	//战力与购买
	public int oldTotalPower;
	public bool isSpecialUser;
	public int tempBuyItemId;
	public int tempBuyItemCount;
	public ConsumeType consumeType;
	public int consumeItemId;
	public bool isShowConsumeTargetName;
	[HideInInspector]
	public int passLevelNum;

	Transform shakeCamTran;
	Vector3 shakeOriginPos;

	//存档的进度
	public GuideIndex guideIndex { get { return (GuideIndex)LPlayerUtils.GetInt("guideIndex", (int)GuideIndex.FirstStep); } set { LPlayerUtils.Save("guideIndex", (int)value); } }
	/// <summary>
	/// These properties read and write LPlayerUtils on every access and cache nothing. The bool
	/// ones are stored as 1 or 0 through GetSavedBool and SetSavedBool.
	/// </summary>
	public int theHighestScore { get { return LPlayerUtils.GetInt("theHighestScore", 0); } set { LPlayerUtils.Save("theHighestScore", value); } }
	public bool isNeedUIGuide { get { return GetSavedBool("isNeedUIGuide", false); } set { SetSavedBool("isNeedUIGuide", value); } }
	public bool unlockAllLevel { get { return GetSavedBool("unlockAllLevel", false); } set { SetSavedBool("unlockAllLevel", value); } }
	public bool isVip { get { return GetSavedBool("isVip", false); } set { SetSavedBool("isVip", value); } }
	public bool isBuyVip { get { return GetSavedBool("isBuyVip", false); } set { SetSavedBool("isBuyVip", value); } }
	public bool isFirstClickStartGameBtn { get { return GetSavedBool("isFirstClickStartGameBtn", true); } set { SetSavedBool("isFirstClickStartGameBtn", value); } }
	public bool isFirstEnterEndlessMode { get { return GetSavedBool("isFirstEnterEndlessMode", false); } set { SetSavedBool("isFirstEnterEndlessMode", value); } }
	public bool isFirstShowGiftPanel { get { return GetSavedBool("isFirstShowGiftPanel", true); } set { SetSavedBool("isFirstShowGiftPanel", value); } }

	void Awake()
	{
		instance = this;
		// DontDestroyOnLoad keeps this root, and every panel instantiated under it, alive across
		// the main city and fight scenes.
		DontDestroyOnLoad(gameObject);
		screenWidth = Screen.width;
		screenHeigth = Screen.height;
		// passLevelNum is read once here and written back only by SetPassLevelNum.
		passLevelNum = LPlayerUtils.GetInt("passLevelNum", 0);
		dayIndex = LPlayerUtils.GetInt("dayIndex", 0);
		// 864000000000 equals TimeSpan.TicksPerDay, so the check below compares today's day number
		// since year 1 with oldDayCount. The award is open while dayIndex is 0 to 6 and a new day
		// has started.
		oldDayCount = LPlayerUtils.GetInt("oldDayCount", 0);
		//七日奖励：每天可以领取一次
		canGetAward = dayIndex <= 6 && (int)(DateTime.Now.Ticks / 864000000000) > oldDayCount;
	}

	void Start()
	{
		LoadingPanelMgr.isTrueLoading = false;
		// This is the first load of the main city. SetBackToMainCity makes the same call after
		// setting SelectRolePanelMgr.SetOpenSelf as the loading callback.
		LoadingPanelMgr.SetOpenSelf(mainCitySceneName);
	}

	bool GetSavedBool(string key, bool defaultvalue)
	{
		// A missing key yields the default encoded as 1 or 0. Any stored value other than 1 reads
		// as false.
		return LPlayerUtils.GetInt(key, defaultvalue ? 1 : 0) == 1;
	}

	void SetSavedBool(string key, bool value)
	{
		LPlayerUtils.Save(key, value ? 1 : 0);
	}

	#region 界面
	//实例化界面预设，界面的Awake在返回前执行
	public static GameObject SetOpenSelf(GameObject prefab)
	{
		GameObject panelObj = Instantiate(prefab, instance.transform) as GameObject;
		// Activation covers prefabs saved inactive, whose Awake only runs once they are activated.
		GameHelper.SetActiveSafely(panelObj, true);
		// Each call adds a new instance, so opening the same prefab twice leaves two entries.
		instance.allPanels.Add(panelObj);
		return panelObj;
	}

	public static void SetShowPanel(GameObject panel)
	{
		GameHelper.SetActiveSafely(panel, true);
	}

	//打开界面需要的其它界面（角色信息）
	public static void SetOpenOtherThings(UIPanelBase panel)
	{
		// A panel that needs role info opens it. Otherwise any role info panel already present is
		// closed.
		if (panel.isNeedRoleInfoPanel)
		{
			RoleInfoPanelMgr.SetOpenSelf();
		}
		else if (RoleInfoPanelMgr.instance != null)
		{
			RoleInfoPanelMgr.instance.SetExitSelf();
		}
	}

	//已在最上层的界面再次打开时（如奖励界面再加一件物品）不重复记录
	public void SetAddCurPanel(GameObject panel)
	{
		// Only the top entry is compared, so a panel that appears lower in the list is added
		// again.
		if (curOpenedPanels.Count == 0 || curOpenedPanels[curOpenedPanels.Count - 1] != panel)
		{
			curOpenedPanels.Add(panel);
		}
	}

	public void SetRemoveLastPanel()
	{
		if (curOpenedPanels.Count > 0)
		{
			// The top entry is removed whichever panel is closing.
			curOpenedPanels.RemoveAt(curOpenedPanels.Count - 1);
		}
	}

	//删除该界面及其后打开的界面
	public void SetDeleteUnnecessaryPanel(GameObject panel)
	{
		int index = curOpenedPanels.IndexOf(panel);
		if (index >= 0)
		{
			// For example, with [A, B, C, D] and panel B at index 1, RemoveRange(1, 3) leaves [A].
			// A panel not in the list removes nothing.
			curOpenedPanels.RemoveRange(index, curOpenedPanels.Count - index);
		}
	}

	public void SetAddEscAction(Callback_Void_Void action)
	{
		// Delegate Equals compares target and method, so the same method on the same panel
		// instance is not pushed twice in a row.
		if (escActions.Count == 0 || !escActions[escActions.Count - 1].Equals(action))
		{
			escActions.Add(action);
		}
	}

	public void SetRemoveEscAction()
	{
		if (escActions.Count > 0)
		{
			escActions.RemoveAt(escActions.Count - 1);
		}
	}

	//删除该返回操作及其后加入的返回操作
	public void SetDeleteUnnecessaryEscAction(Callback_Void_Void action)
	{
		int index = escActions.IndexOf(action);
		if (index >= 0)
		{
			escActions.RemoveRange(index, escActions.Count - index);
		}
	}

	//执行最后一个返回操作并移除对应的界面，再回到下面的界面：战斗外是最上层的界面，战斗中是战斗界面及其角色信息
	public void SetExecuteEscAction()
	{
		// With no action left, Esc does nothing.
		if (escActions.Count == 0)
		{
			return;
		}
		Callback_Void_Void action = escActions[escActions.Count - 1];
		// The action is popped before it runs. Any action it pushes itself, for example by opening
		// another panel, therefore stays on the stack.
		SetRemoveEscAction();
		SetRemoveLastPanel();
		action();
		// Outside a fight the panel now on top is reactivated. In a fight, the active HUD has its
		// role info panel opened or closed through SetOpenOtherThings.
		if (!isInFighting && curOpenedPanels.Count > 0)
		{
			SetShowPanel(curOpenedPanels[curOpenedPanels.Count - 1]);
		}
		else if (isInFighting && FightUIPanelMgr.instance != null && FightUIPanelMgr.instance.gameObject.activeSelf)
		{
			SetOpenOtherThings(FightUIPanelMgr.instance);
		}
	}

	//按钮防连点，返回false时不响应
	public bool SetBtnPublicFunc()
	{
		// For example, with a 0.2 interval and a last press at 10.0, a press at 10.1 returns false
		// and leaves lastBtnTime at 10.0, while a press at 10.25 passes. Rejected presses do not
		// extend the window.
		if (Time.realtimeSinceStartup - lastBtnTime < btnIntervalTime && lastBtnTime >= 0)
		{
			return false;
		}
		lastBtnTime = Time.realtimeSinceStartup;
		return true;
	}

	//进入战斗时关闭附属界面
	public void SetClearLimbPanels()
	{
		for (int i = 0; i < allPanels.Count; i++)
		{
			// Every panel root is expected to carry a UIPanelBase, since GetComponent is used
			// without a check.
			if (allPanels[i] != null && allPanels[i].GetComponent<UIPanelBase>().isLimbPanel)
			{
				GameHelper.SetActiveSafely(allPanels[i], false);
			}
		}
		for (int i = 0; i < tempOpenPanelList.Count; i++)
		{
			if (tempOpenPanelList[i] != null)
			{
				GameHelper.SetActiveSafely(tempOpenPanelList[i], false);
			}
		}
		// Temporary panels are hidden and the list is cleared. The allPanels entries stay alive,
		// only hidden.
		tempOpenPanelList.Clear();
	}

	//进入战斗时销毁不需要保留的界面和预设
	public void SetClearPrefabs()
	{
		// The loop walks backwards so RemoveAt does not skip the next entry. Entries destroyed
		// elsewhere compare equal to null and are dropped.
		for (int i = allPanels.Count - 1; i >= 0; i--)
		{
			if (allPanels[i] == null)
			{
				allPanels.RemoveAt(i);
			}
			else if (allPanels[i].GetComponent<UIPanelBase>().needDestroy)
			{
				// The panel is also taken off curOpenedPanels, so the back stack holds no
				// destroyed panel.
				curOpenedPanels.Remove(allPanels[i]);
				Destroy(allPanels[i]);
				allPanels.RemoveAt(i);
			}
		}
		// OtherUpgradePanel's two static lists are emptied after their objects are destroyed.
		SetDestroyObjs(OtherUpgradePanel.allPrefabs);
		SetDestroyObjs(OtherUpgradePanel.tempItems);
	}

	void SetDestroyObjs(List<GameObject> objs)
	{
		for (int i = 0; i < objs.Count; i++)
		{
			if (objs[i] != null)
			{
				Destroy(objs[i]);
			}
		}
		objs.Clear();
	}

	public IEnumerator SetDelayShowClosePanelEffect(GameObject effect, GameObject panel)
	{
		GameHelper.SetActiveSafely(effect, true);
		// Unscaled time lets the 0.3 s close effect finish and hide the panel even while timeScale
		// is 0.
		float temptime = Time.unscaledTime + 0.3f;
		while (Time.unscaledTime < temptime)
		{
			yield return null;
		}
		GameHelper.SetActiveSafely(effect, false);
		GameHelper.SetActiveSafely(panel, false);
	}

	public void SetOpenBackImgForSDK()
	{
		if (backImgForSDK != null)
		{
			GameHelper.SetActiveSafely(backImgForSDK, true);
		}
	}

	public void SetCloseBackImgForSDK()
	{
		if (backImgForSDK != null)
		{
			GameHelper.SetActiveSafely(backImgForSDK, false);
		}
	}

	//统计页面跳转
	public void SetSendPageLog(bool isenter, string frompage, string topage, string extra = "")
	{
		// The page jump is only written to the Unity console.
		Debug.Log("PageLog " + (isenter ? "enter " : "leave ") + frompage + " -> " + topage + (string.IsNullOrEmpty(extra) ? "" : " " + extra));
	}
	#endregion

	#region 场景与镜头
	public void SetShakeMainCamera()
	{
		if (Camera.main == null)
		{
			return;
		}
		// Any running shake is stopped and the position restored first, so the new origin is not
		// taken from a shaken position.
		SetForcePauseCamAction();
		shakeCamTran = Camera.main.transform;
		shakeOriginPos = shakeCamTran.localPosition;
		StartCoroutine("SetShakeCamera");
	}

	IEnumerator SetShakeCamera()
	{
		// This uses scaled time. Each frame offsets x and y by up to plus or minus 0.1
		// (Random.value minus 0.5, times 0.2) for 0.2 s.
		float temptime = Time.time + 0.2f;
		while (Time.time < temptime)
		{
			shakeCamTran.localPosition = shakeOriginPos + new Vector3(UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f, 0) * 0.2f;
			yield return null;
		}
		SetForcePauseCamAction();
	}

	//停止震动并还原镜头
	public void SetForcePauseCamAction()
	{
		// The string form matches StartCoroutine("SetShakeCamera"), which is needed for
		// StopCoroutine by name to find it.
		StopCoroutine("SetShakeCamera");
		if (shakeCamTran != null)
		{
			shakeCamTran.localPosition = shakeOriginPos;
			// Clearing the transform makes a later call with no shake running leave the camera
			// alone.
			shakeCamTran = null;
		}
	}

	//关闭装备界面后隐藏跑酷场景，同一帧又打开时取消
	public void SetDisappearRunScene()
	{
		StopCoroutine("SetDelayDisappearRunScene");
		// Restarting avoids a second pending hide. The coroutine waits one frame, so a
		// SetStopDisappearRunScene call in that frame keeps the run scene shown.
		StartCoroutine("SetDelayDisappearRunScene");
	}

	public void SetStopDisappearRunScene()
	{
		StopCoroutine("SetDelayDisappearRunScene");
	}

	IEnumerator SetDelayDisappearRunScene()
	{
		yield return null;
		if (sceneManager != null)
		{
			GameHelper.SetActiveSafely(sceneManager, false);
		}
		if (GameManager.instance != null && GameManager.instance.AwardLevelObj != null)
		{
			GameHelper.SetActiveSafely(GameManager.instance.AwardLevelObj, false);
		}
	}

	//播放当前展示角色的口号
	public void SetPlayRoleSolganFunc()
	{
		MusicMgr.instance.audioSource[1].Stop();
		// The clip index is SoundAlySolgan plus the hero id, so the slogan clips must follow in
		// hero order, one per hero. The second audio source is stopped first so slogans do not
		// overlap.
		MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundAlySolgan + PlayerDataMgr.instance.curTempPlayerId], MusicType.Sound, false);
	}

	//战斗结束返回主城的角色界面
	public void SetBackToMainCity(Callback_Void_Void onexit)
	{
		// Normal time is restored before onexit and the scene load.
		Time.timeScale = 1;
		if (onexit != null)
		{
			onexit();
		}
		if (FightUIPanelMgr.instance != null)
		{
			FightUIPanelMgr.instance.SetExitSelf();
		}
		isBackFromFight = true;
		// The callback is set before the load starts, so the hero screen opens once the main city
		// has loaded.
		LoadingPanelMgr.loadingCallBack = SelectRolePanelMgr.SetOpenSelf;
		LoadingPanelMgr.SetOpenSelf(mainCitySceneName);
	}
	#endregion

	#region 关卡
	public int GetCurLevelId()
	{
		return curLevelId;
	}

	//无尽模式难度升到下一档
	public void SetAddObtacleDiffEndlessMode()
	{
		for (int i = 0; i < ObtacleDifficulty.Length; i++)
		{
			// The difficulty takes the first tier above the current value. For example, with {1,
			// 1.5, 2}, 1 or 1.2 becomes 1.5, and 2 stays 2.
			if (ObtacleDifficulty[i] > obtacleDifficulty)
			{
				obtacleDifficulty = ObtacleDifficulty[i];
				break;
			}
		}
	}

	public void SetPassLevelNum()
	{
		// The field is saved as it stands, so callers change passLevelNum before calling.
		LPlayerUtils.Save("passLevelNum", passLevelNum);
	}
	#endregion

	#region 战力
	//总战力：角色、武器、宠物、翅膀、坐骑的等级；type对应的那一项取界面中展示的
	public int GetCurTotalPower(CurTypeOfPower type = CurTypeOfPower.None)
	{
		// type picks which slot uses the previewed temp id instead of the equipped one. Package
		// previews pet, wing and mount together.
		int playerid = type == CurTypeOfPower.Player ? PlayerDataMgr.instance.curTempPlayerId : PlayerDataMgr.instance.curPlayerId;
		bool package = type == CurTypeOfPower.Package;	//礼包展示其中的宠物、翅膀和坐骑
		int petid = type == CurTypeOfPower.Pet || package ? PetDataMgr.instance.curTempPetId : PetDataMgr.instance.curPetId;
		int wingid = type == CurTypeOfPower.Wing || package ? WingDataMgr.instance.curTempWingId : WingDataMgr.instance.curWingId;
		int mountid = type == CurTypeOfPower.Mount || package ? MountDataMgr.instance.curTempMountId : MountDataMgr.instance.curMountId;
		// Worked example: hero grade 3, weapon grade 2, pet grade 1, no wing (-1) and mount grade
		// 2 give 900 + 200 + 100 + 0 + 300 = 1500.
		int power = 300 * PlayerDataMgr.instance.GetPlayerCurGrade(playerid);
		// The weapon is looked up by hero id and counts only when owned.
		if (WeaponDataMgr.instance.GetIsHaveWeapon(playerid))
		{
			power += 100 * WeaponDataMgr.instance.GetWeaponCurGrade(playerid);
		}
		// An id of -1 means nothing is equipped in that slot and adds no power.
		if (petid >= 0)
		{
			power += 100 * PetDataMgr.instance.GetPetCurGrade(petid);
		}
		if (wingid >= 0)
		{
			power += 100 * WingDataMgr.instance.GetWingCurGrade(wingid);
		}
		if (mountid >= 0)
		{
			power += 150 * MountDataMgr.instance.GetMountCurGrade(mountid);
		}
		return power;
	}

	//把数字拆成固定位数，高位在前
	public List<int> SetAnalysisNumber(int number)
	{
		List<int> numbers = new List<int>();
		int divisor = 1;
		// The loop leaves divisor at 10 to the power of powerNumberLength minus 1, which is
		// 100000.
		for (int i = 1; i < powerNumberLength; i++)
		{
			divisor *= 10;
		}
		for (; divisor > 0; divisor /= 10)
		{
			// Each step takes one digit, so 1500 gives 0, 0, 1, 5, 0, 0. Digits above the sixth
			// are dropped: 1234567 gives 2, 3, 4, 5, 6, 7.
			numbers.Add(number / divisor % 10);
		}
		return numbers;
	}

	//设置物品等级（拥有该物品）
	public void SetThingCurLevel(int itemid, int level)
	{
		// One copy is given first when the item is not owned, then the level is set.
		if (LItemManager.Instance.GetItem(itemid).Count <= 0)
		{
			LItemManager.Instance.AddItem(itemid, 1);
		}
		LItemManager.Instance.UpgradeItemTo(itemid, level);
	}
	#endregion

	#region 购买
	public void SetTempConsumeInfo(ConsumeType type, int itemid)
	{
		consumeType = type;
		consumeItemId = itemid;
		isShowConsumeTargetName = true;
	}

	//特殊用户购买前的二次确认
	public void SetSpecialBuyThing(int itemid, int count, SpecialBillintType type, Callback_Void_Void onok, Callback_Void_Void oncancel = null)
	{
		tempBuyItemId = itemid;
		tempBuyItemCount = count;
		// The two awake types price with the one-key full-level config, and the other types with
		// the buy config. count is passed either way.
		DealPayReason reason = (type == SpecialBillintType.SuperAwake || type == SpecialBillintType.WeaponAwake) ? DealPayReason.一键满级 : DealPayReason.购买;
		LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(itemid, count, reason);
		string thingstr = LItemManager.Instance.GetItem(itemid).name;
		// The "x" count suffix is added only for a buy of more than one.
		if (reason == DealPayReason.购买 && count > 1)
		{
			thingstr += "x" + count;
		}
		SpecialSecondConfirmPanel.SetOpenSelf(onok, specialBuyTitles[(int)type], GetCurThingPrice(payItem), thingstr, oncancel);
	}

	public void SetBuyThingPassSDK(int itemid, int count, bool needCheckConfirm, Action<PayResult, int, int> callback)
	{
		LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(itemid, count, DealPayReason.购买);
		// A config with chargeId of 0 or less is settled here in coin, diamond or fragments. A
		// null config, or one with an RMB charge, goes to LPayment.
		if (payItem != null && payItem.chargeId <= 0)
		{
			SetPayWithCurrency(payItem, itemid, count, DealPayReason.购买, callback);
		}
		else
		{
			LPayment.Instance.StartBuyItem(itemid, count, callback, LogData.Get(LPayReason.购买, itemid, count), needCheckConfirm);
		}
	}

	public void SetUpgrade(int itemid, int tolevel, Action<PayResult, int, int> callback)
	{
		LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(itemid, tolevel, DealPayReason.升级);
		if (payItem != null && payItem.chargeId <= 0)
		{
			SetPayWithCurrency(payItem, itemid, tolevel, DealPayReason.升级, callback);
		}
		else
		{
			LPayment.Instance.StartUpgarde(itemid, tolevel, callback, LogData.Get(LPayReason.升级, itemid, tolevel));
		}
	}

	public void SetOneKeyFullLevel(int itemid, int maxlevel, Action<PayResult, int, int> callback)
	{
		LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(itemid, maxlevel, DealPayReason.一键满级);
		if (payItem != null && payItem.chargeId <= 0)
		{
			SetPayWithCurrency(payItem, itemid, maxlevel, DealPayReason.一键满级, callback);
		}
		else
		{
			LPayment.Instance.StartQuickUpgarde(itemid, maxlevel, callback, LogData.Get(LPayReason.一键满级, itemid, maxlevel));
		}
	}

	//金币、钻石、碎片的价格在这里结算：扣除后给予物品（购买加数量，升级设等级）
	void SetPayWithCurrency(LPayItem payItem, int itemid, int count, DealPayReason reason, Action<PayResult, int, int> callback)
	{
		PayResult result = new PayResult();
		//碎片是另一种价格（装备界面碎片足够时隐藏钻石价格）：碎片足够只扣碎片，否则扣金币、钻石
		bool payFragments = payItem.priceInFragments != null && GetLackThingName(payItem, true) == null;
		string lackName = GetLackThingName(payItem, payFragments);
		if (lackName == null)
		{
			if (payItem.priceInCoin > 0 && !payFragments)
			{
				// Item 2 is coin and item 1 is diamond, the same ids GetPriceItemId uses. Each is
				// charged by adding a negative count.
				LItemManager.Instance.AddItem(2, -payItem.priceInCoin);
			}
			if (payItem.priceInDiamond > 0 && !payFragments)
			{
				LItemManager.Instance.AddItem(1, -payItem.priceInDiamond);
			}
			if (payFragments)
			{
				for (int i = 0; i < payItem.priceInFragments.Count; i++)
				{
					LItemManager.Instance.AddItem(payItem.priceInFragments[i].itemId, -payItem.priceInFragments[i].Count);
				}
			}
			// A reward string takes precedence over giving the item. For the upgrade reasons,
			// count carries the target level given to UpgradeItem.
			if (!string.IsNullOrEmpty(payItem.giveReward))
			{
				payItem.GiveReward();
			}
			else if (reason == DealPayReason.购买)
			{
				LItemManager.Instance.AddItem(itemid, count);
			}
			else
			{
				LItemManager.Instance.UpgradeItem(itemid, count);
			}
			result.code = PayResultCode.计费成功;
			result.message = payItem.ToString();
		}
		else
		{
			result.code = PayResultCode.计费失败;
			result.message = lackName + "不足";
			MessageController.SetShowMessage(result.message, Color.red, "middle");
		}
		if (callback != null)
		{
			// The callback runs after both success and failure, with -1 for both int arguments.
			callback(result, -1, -1);
		}
	}

	//返回不足的物品名，足够时返回null；fragments时只看碎片，否则只看金币、钻石
	string GetLackThingName(LPayItem payItem, bool fragments)
	{
		// Coin is checked before diamond, so when both are short the coin's name is reported.
		if (!fragments && payItem.priceInCoin > LItemManager.Instance.GetItem(2).Count)
		{
			return LItemManager.Instance.GetItem(2).name;
		}
		if (!fragments && payItem.priceInDiamond > LItemManager.Instance.GetItem(1).Count)
		{
			return LItemManager.Instance.GetItem(1).name;
		}
		if (fragments)
		{
			// The name of the first short fragment, in list order, is returned.
			for (int i = 0; i < payItem.priceInFragments.Count; i++)
			{
				if (payItem.priceInFragments[i].Count > LItemManager.Instance.GetItem(payItem.priceInFragments[i].itemId).Count)
				{
					return LItemManager.Instance.GetItem(payItem.priceInFragments[i].itemId).name;
				}
			}
		}
		return null;
	}

	//价格的货币：金币2、钻石1、人民币3，依次取第一个大于0的价格；没有价格时返回-1
	int GetPriceItemId(LPayItem item)
	{
		// Coin wins over diamond and diamond over RMB. For example, an item priced at 100 coins
		// and 20 diamonds shows only the coin price.
		if (item.priceInCoin > 0)
		{
			return 2;
		}
		if (item.priceInDiamond > 0)
		{
			return 1;
		}
		if (item.chargeId > 0)
		{
			return 3;
		}
		return -1;
	}

	string GetPriceNumber(LPayItem item)
	{
		switch (GetPriceItemId(item))
		{
			case 2:
				return item.priceInCoin.ToString();
			case 1:
				return item.priceInDiamond.ToString();
			case 3:
				return item.priceInRMB.ToString();
			default:
				return "0";
		}
	}

	//价格文字，如"20钻石"、"6元"
	public string GetCurThingPrice(LPayItem item)
	{
		if (item == null)
		{
			return string.Empty;
		}
		switch (GetPriceItemId(item))
		{
			case 2:
				return item.priceInCoin + "金币";
			case 1:
				return item.priceInDiamond + "钻石";
			case 3:
				return item.priceInRMB + "元";
			default:
				// "免费" is returned when no price is above 0. For example, priceInCoin 0 and
				// priceInDiamond 20 give "20钻石".
				return "免费";
		}
	}

	//显示价格：货币图标、数字文字和数字图片
	public void SetShowThingPrice(Image icon, Text text, LPayItem item, Image[] digits = null)
	{
		if (item == null)
		{
			text.text = string.Empty;
			return;
		}
		int priceItemId = GetPriceItemId(item);
		// With -1 (no price), the icon keeps its current sprite. With 3, the RMB case, item 3's
		// sprite is used.
		if (priceItemId > 0)
		{
			GameHelper.SetSprite(icon, LItemManager.Instance.GetItem(priceItemId).spriteName);
		}
		string price = GetPriceNumber(item);
		text.text = price;
		if (digits == null)
		{
			return;
		}
		for (int i = 0; i < digits.Length; i++)
		{
			// For example, the price "120" with four digit images sets sprites "0001", "0002" and
			// "0000" and hides the fourth. A non-digit character hides its image.
			if (i < price.Length && char.IsDigit(price[i]))
			{
				GameHelper.SetActiveSafely(digits[i].gameObject, true);
				GameHelper.SetSprite(digits[i], "000" + price[i]);
			}
			else
			{
				GameHelper.SetActiveSafely(digits[i].gameObject, false);
			}
		}
	}
	#endregion
}
