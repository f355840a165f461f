/*
 * Opens or reshows the training level picker and registers it on UImgr's panel and escape lists.
 * SetBackFunc closes it through UImgr's escape action. SetToNextScene prepares a fight: it resets
 * the coin and award state and the boss type, marks the game as in fight, sets the fight UI to
 * open once loading finishes, opens the loading panel, hides this panel and clears UImgr's panels
 * and prefabs.
 */
using System;
using UnityEngine;

public class TrainSelectLevelPanel : UIPanelBase
{
    public static TrainSelectLevelPanel instance;

    void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // Runs on every enable, including reshows.
        SDKManager.instance.OpenScreenAdvertisement(3);
    }

    /// <summary>
    /// 开启
    /// </summary>
    public static void SetOpenSelf()
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.trainSelectLevelPanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        // The instance must be set by this point, because the lines below dereference it.
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(gameObject, false);
    }

    public void SetBackFunc()
    {
        UImgr.instance.SetExecuteEscAction();
    }

    public void SetToNextScene()
    {
        // Forces a garbage collection before the loading starts.
        GC.Collect();
        UImgr.instance.gotCoinThinsLevel = 0;
        UImgr.isInFighting = true;
        LevelAwardDataMgr.instance.SetInitAwardInfo();
        // Set before the loading panel opens, so the fight UI opens when loading finishes.
        LoadingPanelMgr.loadingCallBack = FightUIPanelMgr.SetOpenSelf;
        BossDataMgr.instance.currentBossType = BossType.None;
        LoadingPanelMgr.SetOpenSelf("test");
        SetExitSelf();
        UImgr.instance.SetClearLimbPanels(); //清空限时英雄
        UImgr.instance.SetClearPrefabs();
    }
}
