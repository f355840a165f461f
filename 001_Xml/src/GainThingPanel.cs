/*
 * Reward popup that shows gained items in a fixed set of slots and, once closed, chains to a
 * power-up panel or a queued follow-up panel. SetOpenSelf opens or re-shows the single instance,
 * fills the next free slot and plays the open animation; each further call while it is open adds
 * one more slot. Closing runs through SetBackFunc or the registered ESC action into SetExitSelf,
 * which hides the panel and starts the delayed follow-up on UImgr. The waits use unscaled time, so
 * they still run when the game is slowed or paused.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GainThingPanel : UIPanelBase
{
	public static GainThingPanel instance;
	public GainThingItem[] gainThingItems;

	/// <summary>
	/// Set on each open call and read after closing to decide whether the power-up panel is shown.
	/// </summary>
	private bool isShowPowerUppanel;

	public GameObject closePanelEffect;

	public GameObject openPanelEffect;

	public GameObject childPanel;

	/// <summary>
	/// Keeps SetBackFunc from running twice for one showing; OnEnable sets it again.
	/// </summary>
	private bool canExitPanel = true;

	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		canExitPanel = true;
		// Every slot starts hidden so that SetOpenSelf can fill them in order from the first.
		for (int i = 0; i < gainThingItems.Length; i++)
		{
			GameHelper.SetActiveSafely(gainThingItems[i].gameObject, false);
		}
	}

	public static void SetOpenSelf(int itemid, int num, bool showpowerup = false)
	{
		// instance is read right after this branch, so the open call must leave it set through
		// Awake.
		if (instance == null)
		{
			UImgr.SetOpenSelf(UImgr.instance.uipanels.gainThingPanel);
		}
		else
		{
			UImgr.SetShowPanel(instance.gameObject);
		}
		instance.transform.localPosition = new Vector3(0f, 0f, -1800f);
		instance.isShowPowerUppanel = showpowerup;
		// During a fight the panel is not pushed onto UImgr's panel and ESC stacks; SetBackFunc
		// closes it directly instead.
		if (!UImgr.isInFighting)
		{
			UImgr.instance.SetAddCurPanel(instance.gameObject);
			UImgr.instance.SetAddEscAction(instance.SetExitSelf);
		}
		// Only the first hidden slot is filled; if every slot is already shown, the item is not
		// displayed.
		for (int i = 0; i < instance.gainThingItems.Length; i++)
		{
			if (!instance.gainThingItems[i].gameObject.activeSelf)
			{
				GameHelper.SetActiveSafely(instance.gainThingItems[i].gameObject, true);
				instance.gainThingItems[i].SetShowThing(itemid, num);
				break;
			}
		}
		GameHelper.SetActiveSafely(instance.closePanelEffect, false);
		// The Animator is cached on the first open; StateI false plays the open state, and true,
		// set in SetExitSelf, plays the close state.
		if (instance.animPanel == null && instance.childPanel.GetComponent<Animator>() != null)
		{
			instance.animPanel = instance.childPanel.GetComponent<Animator>();
			instance.animPanel.SetBool("StateI", false);
		}
		else if (instance.animPanel != null)
		{
			instance.animPanel.SetBool("StateI", false);
		}
		MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundPowerUp], MusicType.Sound, false);
		instance.StartCoroutine(instance.SetDelayShowOpenEffect());
	}

	private IEnumerator SetDelayShowOpenEffect()
	{
		// Unscaled time lets the 0.2 s delay pass even when Time.timeScale is 0.
		float temptime = Time.unscaledTime + 0.2f;
		while (Time.unscaledTime < temptime)
		{
			yield return null;
		}
		GameHelper.SetActiveSafely(openPanelEffect, true);
	}

	public void SetExitSelf()
	{
		GameHelper.SetActiveSafely(openPanelEffect, false);
		if (animPanel != null)
		{
			animPanel.SetBool("StateI", true);
			StartCoroutine(UImgr.instance.SetDelayShowClosePanelEffect(closePanelEffect, gameObject));
		}
		else
		{
			GameHelper.SetActiveSafely(gameObject, false);
		}
		UImgr.instance.StartCoroutine(SetDelayShowPowerUpPanel());	//面板0.3秒后隐藏，协程放在UImgr上才不会被停掉
	}

	private IEnumerator SetDelayShowPowerUpPanel()
	{
		float temptime = Time.unscaledTime + 0.3f;
		while (Time.unscaledTime < temptime)
		{
			yield return null;
		}
		// The power-up panel takes precedence over autoToNextPanel; the queued callback runs once
		// and is then cleared so it cannot fire again.
		if (isShowPowerUppanel && UImgr.instance.GetCurTotalPower(CurTypeOfPower.None) > UImgr.instance.oldTotalPower)
		{
			PowerUpPanel.SetOpenSelf(UImgr.instance.GetCurTotalPower(CurTypeOfPower.None));
		}
		else if (UImgr.instance.autoToNextPanel != null)
		{
			UImgr.instance.autoToNextPanel();
			UImgr.instance.autoToNextPanel = null;
		}
	}

	public void SetBackFunc()
	{
		// Further presses are ignored until the panel is enabled again.
		if (canExitPanel)
		{
			canExitPanel = false;
			if (UImgr.isInFighting)
			{
				if (UImgr.instance.autoBackToMainCity)
				{
					UImgr.instance.autoBackToMainCity = false;
					SetExitSelf();
					TreasureOpenPanel.instance.SetBackToMainCity();
				}
				else if (UImgr.instance.autoRelive)
				{
					UImgr.instance.autoRelive = false;
					SetExitSelf();
					GameManager.instance.Player.SetShowNewThing();
					RevivePanel.instance.SetExitSelf();
					GameManager.instance.Player.Relive();
				}
				else if (GameManager.instance.gameOver)
				{
					SetExitSelf();
				}
				else
				{
					// Restores normal speed before play resumes, in case the fight was slowed or
					// paused while the popup was up.
					if (Time.timeScale != 1f)
					{
						Time.timeScale = 1f;
					}
					if (UImgr.instance.isBuyPackageInFighting)
					{
						UImgr.instance.isBuyPackageInFighting = false;
						GameManager.instance.Player.SetShowNewThing();
					}
					SetExitSelf();
				}
			}
			else
			{
				// Outside fights the registered ESC action, SetExitSelf, does the closing.
				UImgr.instance.SetExecuteEscAction();
			}
		}
	}
}
