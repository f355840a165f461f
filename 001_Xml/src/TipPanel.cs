/*
 * Shows a modal yes/no dialog that also carries music, sound and control-side toggles. SetOpenSelf
 * opens or reshows the single instance, registers it on UImgr's panel and escape lists, stores
 * both callbacks in static fields and plays the open animation. Both buttons go through
 * SetBackFunc. In a fight it calls SetExitSelf directly; otherwise it runs UImgr's escape action,
 * and the one registered at open is SetExitSelf. SetExitSelf reads isSelectYes: Yes hands the
 * stored yes callback to SecondTipPanel, while No animates the dialog closed, then runs the no
 * callback once and pops UImgr's lists.
 */
using UnityEngine;

public class TipPanel : UIPanelBase
{
    /// <summary>
    /// Set in Awake; the static SetOpenSelf reaches the scene object through it.
    /// </summary>
    public static TipPanel instance = null;

    /// <summary>
    /// Static so the static SetOpenSelf can store them; every open overwrites the pair from the
    /// previous one.
    /// </summary>
    private static Callback_Void_Void yesCallBack;
    private static Callback_Void_Void noCallBack;
    /// <summary>
    /// Hidden on every open, then handed to UImgr's delayed close routine when the dialog closes
    /// through its animator.
    /// </summary>
    public GameObject closePanelEffect;
    /// <summary>
    /// Set by SetBtnYes or SetBtnNo just before SetBackFunc and read by SetExitSelf; SetOpenSelf
    /// does not reset it.
    /// </summary>
    private bool isSelectYes;

    /// <summary>
    /// Index 0 is shown when the matching MusicMgr flag is on, index 1 when it is off; the toggle
    /// methods flip every element.
    /// </summary>
    public GameObject[] bgmSwitchImgs;
    public GameObject[] soundSwitchImgs;

    /// <summary>
    /// Index 0 is shown while operationDefaultDirect is true, index 1 while it is false.
    /// </summary>
    public GameObject[] selectedDirect;

    public GameObject childPanel;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Runs on every enable, so a reshow through SetShowPanel requests the advertisement again.
    /// </summary>
    private void OnEnable()
    {
        SDKManager.instance.OpenScreenAdvertisement(9);
    }

    /// <summary>
    /// Start runs only once per instance, so the indicators are synced from MusicMgr and
    /// FightUIPanelMgr on the first open; after that, the toggle methods keep them in step.
    /// </summary>
    void Start()
    {
        if (FightUIPanelMgr.instance.operationDefaultDirect)
        {
            GameHelper.SetActiveSafely(selectedDirect[0], true);
            GameHelper.SetActiveSafely(selectedDirect[1], false);
        }
        else
        {
            GameHelper.SetActiveSafely(selectedDirect[0], false);
            GameHelper.SetActiveSafely(selectedDirect[1], true);
        }

        if(MusicMgr.instance.isBGMOpen)
        {
            GameHelper.SetActiveSafely(bgmSwitchImgs[0], true);
            GameHelper.SetActiveSafely(bgmSwitchImgs[1], false);
        }
        else
        {
            GameHelper.SetActiveSafely(bgmSwitchImgs[0], false);
            GameHelper.SetActiveSafely(bgmSwitchImgs[1], true);
        }

        if (MusicMgr.instance.isSoundOpen)
        {
            GameHelper.SetActiveSafely(soundSwitchImgs[0], true);
            GameHelper.SetActiveSafely(soundSwitchImgs[1], false);
        }
        else
        {
            GameHelper.SetActiveSafely(soundSwitchImgs[0], false);
            GameHelper.SetActiveSafely(soundSwitchImgs[1], true);
        }
    }
    /// <summary>
    /// 开屏窗口
    /// </summary>
    /// <param name="succ"></param>
    /// <param name="lose"></param>
    /// <param name="str"></param>
    public static void SetOpenSelf(Callback_Void_Void succ, Callback_Void_Void lose, string str)
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.tipPanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }

        // Every open moves the dialog back to the centre with a local z of -500.
        instance.transform.localPosition = new Vector3(0, 0, -500f);
        UImgr.instance.SetAddCurPanel(instance.gameObject);//记录当前开启的窗口
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);

        yesCallBack = succ;
        noCallBack = lose;
        GameHelper.SetActiveSafely(instance.closePanelEffect, false);

        // The Animator on childPanel is cached in animPanel on first use; StateI false is the open
        // state, and SetExitSelf sets it to true to close.
        if (instance.animPanel == null && instance.childPanel.GetComponent<Animator>() != null)
        {
            instance.animPanel = instance.childPanel.GetComponent<Animator>();

            instance.animPanel.SetBool("StateI", false);
        }
        else if (instance.animPanel != null)
        {
            instance.animPanel.SetBool("StateI", false);
        }
        UImgr.instance.SetForcePauseCamAction();
    }

    /// <summary>
    /// 继续按钮
    /// </summary>
    public void SetBtnYes()
    {
        // When UImgr's shared button gate returns false, the click is ignored and no state
        // changes.
        if (!UImgr.instance.SetBtnPublicFunc())
        {
            return;
        }
        isSelectYes = true;

        // With isSelectYes true, the close path opens SecondTipPanel with the stored yes callback
        // instead of calling that callback here.
        SetBackFunc();
    }
    /// <summary>
    /// 放弃按钮
    /// </summary>
    public void SetBtnNo()
    {
        if (!UImgr.instance.SetBtnPublicFunc())
        {
            return;
        }
        // The flag must be false before SetBackFunc runs, so that SetExitSelf takes the closing
        // branch.
        isSelectYes = false;
        SetBackFunc();

        // Called at most once per open, because it is cleared right after the call.
        if (noCallBack != null)
        {
            noCallBack();//回退操作
            noCallBack = null;
        }

        // Pops the escape action and the panel entry that SetOpenSelf pushed.
        UImgr.instance.SetRemoveEscAction();
        UImgr.instance.SetRemoveLastPanel();
    }
    /// <summary>
    /// 关闭开屏窗口
    /// </summary>
    private void SetExitSelf()
    {
        if (!isSelectYes)
        {
            // With an animator, StateI true plays the close state and the UImgr coroutine deals
            // with closePanelEffect and this object; without one, the object is simply
            // deactivated.
            if (animPanel != null)
            {
                animPanel.SetBool("StateI", true);
                StartCoroutine(UImgr.instance.SetDelayShowClosePanelEffect(closePanelEffect, gameObject));
            }
            else
            {
                GameHelper.SetActiveSafely(gameObject, false);//关闭
            }
        }
        else
        {
            SecondTipPanel.SetOpenSelf(yesCallBack);
        }
    }

    public void SetBackFunc()
    {
        // During a fight the panel closes itself directly; outside a fight, UImgr's escape action
        // is run instead.
        if (UImgr.isInFighting)
        {
            SetExitSelf();
        }
        else
        {
            UImgr.instance.SetExecuteEscAction();
        }
    }

    /// <summary>
    /// 背景音乐开关
    /// </summary>
    public void SetBGMVolume()
    {
        // Flips both images, then flips MusicMgr's BGM switch; images and flag stay matched only
        // because Start set them to agree.
        for (int i = 0; i < bgmSwitchImgs.Length; i++)
        {
            if (bgmSwitchImgs[i].activeSelf)
            {
                GameHelper.SetActiveSafely(bgmSwitchImgs[i], false);
            }
            else
            {
                GameHelper.SetActiveSafely(bgmSwitchImgs[i], true);
            }
        }

        if(MusicMgr.instance.isBGMOpen)
        {
            MusicMgr.instance.SetSwitch(MusicType.BGM, false);
        }
        else
        {
            MusicMgr.instance.SetSwitch(MusicType.BGM, true);
        }
    }

    /// <summary>
    /// 音效开关
    /// </summary>
    public void SetSoundVolum()
    {
        // Same flip as SetBGMVolume, for the sound-effect switch.
        for (int i = 0; i < soundSwitchImgs.Length; i++)
        {
            if (soundSwitchImgs[i].activeSelf)
            {
                GameHelper.SetActiveSafely(soundSwitchImgs[i], false);
            }
            else
            {
                GameHelper.SetActiveSafely(soundSwitchImgs[i], true);
            }
        }

        if (MusicMgr.instance.isSoundOpen)
        {
            MusicMgr.instance.SetSwitch(MusicType.Sound, false);
        }
        else
        {
            MusicMgr.instance.SetSwitch(MusicType.Sound, true);
        }
    }

    public void SetLeftBtnExchange()
    {
        // Returns early when left is already selected, so SetExchangeBtnPos runs only on a real
        // change of side.
        if (FightUIPanelMgr.instance.operationDefaultDirect)
        {
            return;
        }
        

        FightUIPanelMgr.instance.operationDefaultDirect = true;
        GameHelper.SetActiveSafely(selectedDirect[0], true);
        GameHelper.SetActiveSafely(selectedDirect[1], false);

        FightUIPanelMgr.instance.SetExchangeBtnPos();
    }

    public void SetRightBtnExchange()
    {
        // Mirror of SetLeftBtnExchange: it acts only when the current side is the default one.
        if (!FightUIPanelMgr.instance.operationDefaultDirect)
        {
            return;
        }
        

        FightUIPanelMgr.instance.operationDefaultDirect = false;
        GameHelper.SetActiveSafely(selectedDirect[0], false);
        GameHelper.SetActiveSafely(selectedDirect[1], true);

        FightUIPanelMgr.instance.SetExchangeBtnPos();
    }
}
