/*
 * Plays a one-off rank-up animation driven by RankDataMgr. Start shows the old rank and stage,
 * waits one second and plays a sound. It then branches on rankUpgradeType into either a full rank
 * change or a stage change within the rank. Each branch pops the new badge with a short DOTween
 * scale, copies the current rank into the old-rank fields, waits two seconds and closes. Esc
 * handling is switched off for the whole sequence and switched back on in SetExitSelf. After
 * closing, the guide flow opens the gift panel once; otherwise the camera returns to tracking the
 * current player.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class RankUpgradePanel : UIPanelBase
{
    public static RankUpgradePanel instance;
    public GameObject[] curRankImgs;
    public GameObject[] curRankStageImgs;
    public GameObject[] nextRankImgs;
    public GameObject[] nextRankStageImgs;
    public GameObject curRankPanel;
    public GameObject nextRankPanel;
    public GameObject rankUpgradeObj;
    public GameObject rankStageUpgradeObj;
    public GameObject wingEffect;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Start runs once per component lifetime, so the sequence plays when the panel is first
    /// enabled, not each time an existing instance is shown again.
    /// </summary>
    IEnumerator Start()
    {
        UImgr.instance.canExecuteEsc = false;
        SetInitRank();
        yield return new WaitForSeconds(1.0f);
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundRankUpgrade] , MusicType.Sound);
        if (RankDataMgr.instance.rankUpgradeType == RankUpgradType.RankUpgrade)
        {
            StartCoroutine(SetRankUpgrade());
        }
        else if (RankDataMgr.instance.rankUpgradeType == RankUpgradType.StageUpgrade)
        {
            StartCoroutine(SetRankStageUpgrade());
        }
    }
    public static void SetOpenSelf()
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.rankUpgradePanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
    }

    void SetInitRank()
    {
        GameHelper.SetActiveSafely(curRankImgs[RankDataMgr.instance.oldRankLevel] , true);
        // Stages are 1-based while the image arrays are 0-based, so stage 1 maps to element 0. The
        // level index is used as is.
        GameHelper.SetActiveSafely(curRankStageImgs[RankDataMgr.instance.oldRankStage - 1] , true);
    }

    IEnumerator SetRankUpgrade()
    {
        GameHelper.SetActiveSafely(curRankPanel , false);
        GameHelper.SetActiveSafely(rankUpgradeObj , true);
        // nextRankImgs is indexed by curRankLevel - 1, so a new rank level of 2 lights
        // nextRankImgs[1].
        GameHelper.SetActiveSafely(nextRankImgs[RankDataMgr.instance.curRankLevel - 1] , true);

        // Stage images are shown only when the new rank is not the final one.
        if (!RankDataMgr.instance.GetIsFinalRank())
        {
            GameHelper.SetActiveSafely(nextRankStageImgs[RankDataMgr.instance.curRankStage - 1] , true);
        }
        // Shrinks the badge to 0.8 over 0.15 s, then springs it back to full size over 0.1 s and
        // turns on the wing effect, which gives a pop.
        nextRankPanel.transform.DOScale(new Vector3(0.8f , 0.8f , 1.0f) , 0.15f).OnComplete(delegate
        {
            nextRankPanel.transform.DOScale(Vector3.one , 0.1f);
            GameHelper.SetActiveSafely(wingEffect , true);
        });
        // Old values are synced to current values here, so the next time the panel is built it
        // starts from the rank just reached.
        SetRefreshOldRank();
        yield return new WaitForSeconds(2.0f);
        SetExitSelf();
        SetDoSomeThingAfterUpgrade();
    }

    IEnumerator SetRankStageUpgrade()
    {
        GameHelper.SetActiveSafely(rankStageUpgradeObj , true);
        GameHelper.SetActiveSafely(curRankStageImgs[RankDataMgr.instance.oldRankStage - 1] , false);
        GameHelper.SetActiveSafely(curRankStageImgs[RankDataMgr.instance.curRankStage - 1] , true);
        // The new stage badge starts at five times its size, then collapses through 0.8 back to 1,
        // so it appears to drop into place.
        curRankStageImgs[RankDataMgr.instance.curRankStage - 1].transform.localScale = new Vector3(5 , 5 , 5);
        curRankStageImgs[RankDataMgr.instance.curRankStage - 1].transform.DOScale(new Vector3(0.8f , 0.8f , 1.0f) , 0.15f).OnComplete(delegate
        {
            curRankStageImgs[RankDataMgr.instance.curRankStage - 1].transform.DOScale(Vector3.one , 0.1f);
            GameHelper.SetActiveSafely(wingEffect , true);
        });

        SetRefreshOldRank();
        yield return new WaitForSeconds(2.0f);
        SetExitSelf();
        SetDoSomeThingAfterUpgrade();
    }

    void SetExitSelf()
    {
        GameHelper.SetActiveSafely(this.gameObject);
        UImgr.instance.canExecuteEsc = true;
        // Resetting the type to None means a later read of rankUpgradeType does not trigger this
        // animation again.
        RankDataMgr.instance.rankUpgradeType = RankUpgradType.None;
    }

    void SetRefreshOldRank()
    {
        RankDataMgr.instance.oldRankLevel = RankDataMgr.instance.curRankLevel;
        RankDataMgr.instance.oldRankStage = RankDataMgr.instance.curRankStage;
    }

    void SetDoSomeThingAfterUpgrade()
    {
        // During the second guide step, the gift panel opens only the first time, and the flag is
        // cleared so later upgrades fall through to the camera reset.
        if (UImgr.instance.guideIndex == GuideIndex.SecondStep)
        {
            if (UImgr.instance.isFirstShowGiftPanel)
            {
                UImgr.instance.isFirstShowGiftPanel = false;
                SelectRolePanelMgr.instance.SetAppearBackImg();
                GiftPanel.SetOpenSelf();
            }
            else
            {
                CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
                CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[PlayerDataMgr.instance.curTempPlayerId]);
            }

        }
        else
        {
            CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
            CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[PlayerDataMgr.instance.curTempPlayerId]);
        }
    }
}
