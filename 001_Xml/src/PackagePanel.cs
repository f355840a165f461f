/*
 * Shows one pack page at a time inside a shared panel and lets the player cycle the four standard
 * pages with arrow buttons or swipes. SetOpenSelf creates or reshows the singleton and selects the
 * page through SetInit. It also registers the panel and its SetExitSelf with UImgr's panel and
 * escape lists. A page change runs two chained DOTween moves on unscaled time, guarded by
 * canChangePackage so that further presses are ignored until the move finishes. SetExitSelf hides
 * the panel and then, depending on guide step, open panels and combat state, may lead into a gift
 * panel, the rank panel, a camera retarget or a restored Time.timeScale.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class PackagePanel : UIPanelBase
{
    /// <summary>
    /// Set in Awake. SetOpenSelf reads it right after UImgr opens the prefab, so the new panel's
    /// Awake must have run by then.
    /// </summary>
    public static PackagePanel instance;
    /// <summary>
    /// Indices 0..3 are the swipeable pages, and SetInit treats any index above 3 as the VIP
    /// layout. SetInit kills tweens on the first four entries, so at least four are required.
    /// </summary>
    public GameObject[] packagePanels;
    /// <summary>
    /// Index of the page on screen. The slide handlers move it around 0..3 with wrap-around.
    /// </summary>
    int tempPackageid;
    public GameObject[] indexSymbols;//每个页面角标
    //SymbolObj
    public GameObject symbolObj;
    //滑动按钮
    public GameObject slideBtnObj;

    public SlideEventTrigger slideEventTrigger;

    public Image backImg;

    //屏蔽切换包裹
    bool canChangePackage = true;

    void Awake()
    {
        instance = this;

        // Swipes are routed to the same handlers as the arrow buttons.
        slideEventTrigger.setMoveAction(SetSlideLeft, SetSlideRight);


    }

    //点击按钮是打开视图界面  不传参的时候默认是视图界面   传参的时候比如vip界面

    /// <summary>
    /// 0=时间  1=奢华阿丽  2=鸭子 3=坚果
    /// </summary>
    public static void SetOpenSelf(int packageid)
    {
        if (instance == null)
        {
            // On first use the panel is instantiated through UImgr and placed at z -800 with x and
            // y kept. Later calls only reshow the existing object.
            var tempObj = UImgr.SetOpenSelf(UImgr.instance.uipanels.packagePanel);

            tempObj.transform.localPosition = new Vector3(tempObj.transform.localPosition.x, tempObj.transform.localPosition.y, -800f);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }

        // Stored before SetInit so the slide handlers start from the requested page.
        instance.tempPackageid = packageid;
        instance.SetInit(packageid);

        //如果在战斗中
        if (!UImgr.isInFighting)
        {
            // Escape handling is switched on only outside combat. In combat canExecuteEsc is left
            // as it was.
            UImgr.instance.canExecuteEsc = true;
        }
        // Every open pushes the panel and its SetExitSelf. Callers that close without the escape
        // action must pop both, as SetBackFunc and PackageController.OnBuyPackageRusult do.
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);

    }

    //设置页面初始化  显示第几个
    void SetInit(int packageid)
    {
        // Stops any slide still running on the four standard pages, so it cannot move a page after
        // the page is repositioned below.
        for (int i = 0; i < 4; i++)
        {
            packagePanels[i].transform.DOKill();
        }
        int tepindex = 0;
        for (int i = 0; i < packagePanels.Length; i++)
        {
            // Only the requested page is shown and snapped to x = 0. Every other page and its
            // index marker are hidden.
            if (i == packageid)
            {
                canChangePackage = true;
                GameHelper.SetActiveSafely(packagePanels[i], true);
                // Pages above 3 swap the background to VipBack and hide the page markers and slide
                // button. Pages 0..3 use PackageBack with both visible.
                if(i>3)
                {
                    GameHelper.SetSprite(backImg,"VipBack");
                    GameHelper.SetActiveSafely(symbolObj,false);
                    GameHelper.SetActiveSafely(slideBtnObj,false);
                }
                else
                {
                    GameHelper.SetSprite(backImg,"PackageBack");
                    GameHelper.SetActiveSafely(symbolObj,true);
                    GameHelper.SetActiveSafely(slideBtnObj,true);
                }

                // indexSymbols may be shorter than packagePanels, so a marker is touched only
                // where one exists.
                if (i < indexSymbols.Length)
                {
                    GameHelper.SetActiveSafely(indexSymbols[i], true);
                }

                packagePanels[i].transform.localPosition = new Vector3(0, packagePanels[i].transform.localPosition.y, packagePanels[i].transform.localPosition.z);

                tepindex = i;
            }
            else
            {
                GameHelper.SetActiveSafely(packagePanels[i], false);

                if (i < indexSymbols.Length)
                {
                    GameHelper.SetActiveSafely(indexSymbols[i], false);
                }
            }

        }

        // A slogan plays only for pages 0..3, one clip per page, after audioSource[1] is stopped.
        // If packageid matched no page, tepindex stays 0 and the first clip plays.
        if (tepindex < 4)
        {
            MusicMgr.instance.audioSource[1].Stop();

            MusicClipUI tepMusicId = MusicClipUI.SoundAlySolgan;
            switch (tepindex)
            {
                case 0:
                    tepMusicId = MusicClipUI.SoundAlySolgan;
                    break;
                case 1:
                    tepMusicId = MusicClipUI.SoundNawaSolgan;
                    break;
                case 2:
                    tepMusicId = MusicClipUI.SoundKapoSolgan;
                    break;
                case 3:
                    tepMusicId = MusicClipUI.SoundZsSolgan;
                    break;

            }

            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)tepMusicId], MusicType.Sound, false);
        }

    }

    //退出自己
    public void SetExitSelf()
    {


        // Hides first, then decides what follows. Only the first matching branch below runs.
        GameHelper.SetActiveSafely(gameObject, false);

        UImgr.instance.canExecuCallBack = true;

        //判断是否需要跳转界面   选完人物跳转选择关卡界面和    战斗界面
        if (UImgr.instance.guideIndex == GuideIndex.SecondStep && UImgr.instance.autoEnterPackagePanel)
        {
            //如果能自动打开礼包 赠送有赠送礼包的  那么弹出来 否则直接进入游戏战斗
            if (SelectRolePanelMgr.instance.SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath))
            {

            }
            else
            {
                // When no gift panel is opened, the shown-gift record is cleared, auto-entry ends,
                // and the camera returns to its original track and the current temporary player.
                ShowGiftBox.instance.hadShowGiftIndexs.Clear();
                UImgr.instance.autoEnterPackagePanel = false;

                CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
                CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[PlayerDataMgr.instance.curTempPlayerId]);
            }

        }
        else if (SelectRolePanelMgr.instance != null && SelectRolePanelMgr.instance.gameObject.activeSelf && UImgr.instance.autoEnterPackagePanel)
        {
            if (SelectRolePanelMgr.instance.SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath))
            {

            }
            else
            {
                ShowGiftBox.instance.hadShowGiftIndexs.Clear();
                UImgr.instance.autoEnterPackagePanel = false;

                if (RankDataMgr.instance.rankUpgradeType != RankUpgradType.None)//排行保级或升级
                {
                    RankUpgradePanel.SetOpenSelf();
                }
                else
                {
                    CameraMgr.instance.trackId = CameraMgr.instance.originTrackId;
                    CameraMgr.instance.SetTarget(AllRoleMgr.instance.players[PlayerDataMgr.instance.curTempPlayerId]);
                }
            }
        }
        else if (UImgr.isInFighting && !GameManager.instance.Player.m_flags.isWin && UImgr.instance.isOpenPackagePanelInFighting)
        {
            // Restores normal game speed for a panel opened mid-fight by a living player.
            // PackageController clears isOpenPackagePanelInFighting before closing after a
            // purchase, so this branch is skipped in that case.
            Time.timeScale = 1;
            UImgr.instance.isOpenPackagePanelInFighting = false;
        }
        else if (UImgr.isInFighting && GameManager.instance.Player.m_flags.isWin && SuccessPanel.instance != null && SuccessPanel.instance != null)//战斗结束后打开的礼包界面  是否需要自动弹出 赠送礼包界面  和  战斗摇钱树界面
        {
            //如果能自动打开礼包 赠送有赠送礼包的  那么弹出来
            if (SuccessPanel.instance.SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath))
            {

            }
            else
            {
                ShowGiftBox.instance.hadShowGiftIndexs.Clear();
                UImgr.instance.autoEnterPackagePanel = false;
            }
        }

    }


    //返回方法
    public void SetBackFunc()
    {
        // Ignored when UImgr.SetBtnPublicFunc returns false.
        if (!UImgr.instance.SetBtnPublicFunc())
            return;

        if (UImgr.isInFighting)
        {
            // In combat with more than two panels open, UImgr's escape action handles the close.
            // Otherwise the panel closes itself and pops the panel and escape entries that
            // SetOpenSelf pushed. Outside combat the escape action is always used.
            if (UImgr.instance.curOpenedPanels.Count > 2)
            {
                UImgr.instance.SetExecuteEscAction();
            }
            else
            {
                SetExitSelf();

                UImgr.instance.SetRemoveLastPanel();
                UImgr.instance.SetRemoveEscAction();
            }
        }
        else
        {
            UImgr.instance.SetExecuteEscAction();
        }

    }

    //向右按换礼包
    public void SetBtnRight()
    {
        if (!UImgr.instance.SetBtnPublicFunc())
            return;

        // Blocks presses while a slide is in progress. The flag is set again only when the
        // incoming page finishes moving.
        if (!canChangePackage)
            return;
        canChangePackage = false;
        // The current page slides 1300 units left over 0.3 s. SetUpdate(true) runs the tween on
        // unscaled time, so it still plays when Time.timeScale is 0.
        packagePanels[tempPackageid].transform.DOLocalMoveX(packagePanels[tempPackageid].transform.localPosition.x - 1300, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            GameHelper.SetActiveSafely(packagePanels[tempPackageid], false);
            // Advances with wrap-around, so 3 becomes 0 and only pages 0..3 can be reached by
            // sliding.
            tempPackageid++;

            if (tempPackageid > 3)
            {
                tempPackageid = 0;
            }


            GameHelper.SetActiveSafely(packagePanels[tempPackageid], true);
            // The next page starts at x = 1300 and slides to x = 0.
            packagePanels[tempPackageid].transform.localPosition = new Vector3(1300, packagePanels[tempPackageid].transform.localPosition.y, packagePanels[tempPackageid].transform.localPosition.z);

            packagePanels[tempPackageid].transform.DOLocalMoveX(packagePanels[tempPackageid].transform.localPosition.x - 1300, 0.3f).SetUpdate(true).OnComplete(() =>
            {
                canChangePackage = true;


                GameHelper.SetActiveSafely(indexSymbols[tempPackageid], true);

                // Hides the marker of the page just left. previousIndex wraps 0 back to 3, so
                // moving from 3 to 0 hides marker 3.
                int previousIndex = 0;

                if (tempPackageid - 1 < 0)
                {
                    previousIndex = 3;
                }
                else
                {
                    previousIndex = tempPackageid - 1;

                }
                GameHelper.SetActiveSafely(indexSymbols[previousIndex], false);
            });


        });


    }

    //按右按礼包
    public void SetBtnLeft()
    {
        if (!UImgr.instance.SetBtnPublicFunc())
            return;

        if (!canChangePackage)
            return;
        canChangePackage = false;
        // Mirror of SetBtnRight: the current page exits 1300 to the right, and the previous page
        // enters from x = -1300.
        packagePanels[tempPackageid].transform.DOLocalMoveX(packagePanels[tempPackageid].transform.localPosition.x + 1300, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            GameHelper.SetActiveSafely(packagePanels[tempPackageid], false);
            tempPackageid--;

            if (tempPackageid < 0)
            {
                tempPackageid = 3;
            }
            GameHelper.SetActiveSafely(packagePanels[tempPackageid], true);
            packagePanels[tempPackageid].transform.localPosition = new Vector3(-1300, packagePanels[tempPackageid].transform.localPosition.y, packagePanels[tempPackageid].transform.localPosition.z);

            packagePanels[tempPackageid].transform.DOLocalMoveX(packagePanels[tempPackageid].transform.localPosition.x + 1300, 0.3f).SetUpdate(true).OnComplete(() =>
            {
                canChangePackage = true;


                GameHelper.SetActiveSafely(indexSymbols[tempPackageid], true);

                // The page just left is the next index, wrapping 3 to 0, so moving from 0 to 3
                // hides marker 0.
                int nextIndex = 0;

                if (tempPackageid + 1 > 3)
                {
                    nextIndex = 0;
                }
                else
                {
                    nextIndex = tempPackageid + 1;

                }
                GameHelper.SetActiveSafely(indexSymbols[nextIndex], false);

            });

        });
    }

    //滑动界面 右按钮

    public void SetSlideLeft()
    {
        SetBtnLeft();
    }

    public void SetSlideRight()
    {
        SetBtnRight();

    }


}
