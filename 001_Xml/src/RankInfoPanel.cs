/*
 * Shows the player's rank ladder. On every enable, all rank backgrounds are reset to the
 * unselected sprite. After a two-second delay, the arrow moves to the current rank's anchor and
 * that rank's background is highlighted. The static SetOpenSelf registers the panel with UImgr and
 * pushes SetExitSelf as the Esc action, so SetBackFunc closes the panel by running that Esc
 * action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankInfoPanel : UIPanelBase
{
    public static RankInfoPanel instance;
    public Transform[] arrowPos;
    public Image[] rankBackImgs;
    public Transform arrowTran;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        GameHelper.SetActiveSafely(arrowTran.gameObject , false);
        ResetBackImg();
        // The coroutine is started by its name so that this call can cancel a delay still pending
        // from an earlier enable before a new one starts.
        StopCoroutine("SetArrowPos");
        StartCoroutine("SetArrowPos");
    }

    public static void SetOpenSelf()
    {
        // The lines after this branch read instance, so opening the panel has to leave instance
        // assigned through Awake.
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.rankInfoPanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
        UImgr.SetOpenOtherThings(instance);
    }

    public void ResetBackImg()
    {
        for (int i = 0; i < rankBackImgs.Length; i++)
        {
            GameHelper.SetSprite(rankBackImgs[i] , "NoCurRankLevel");
        }
    }
    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(this.gameObject);
    }
    public void SetBackFunc()
    {
        UImgr.instance.SetExecuteEscAction();
    }

    IEnumerator SetArrowPos()
    {
        yield return new WaitForSeconds(2.0f);
        GameHelper.SetActiveSafely(arrowTran.gameObject , true);
        // curRankLevel indexes arrowPos and rankBackImgs directly, so both arrays need one entry
        // per rank level, starting at 0.
        arrowTran.position = arrowPos[RankDataMgr.instance.curRankLevel].position;
        GameHelper.SetSprite(rankBackImgs[RankDataMgr.instance.curRankLevel] , "CurRankLevel");
    }
}
