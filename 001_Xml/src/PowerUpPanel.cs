/*
 * Shows a power-up notice: an arrow animates upward and a number display shows the new power
 * value, then the panel hides itself after two seconds. SetOpenSelf opens or re-shows the shared
 * instance, stores the value in UImgr.oldTotalPower and plays a sound. Activating the panel
 * triggers OnEnable, which restarts the arrow animation and the hide timer. When the timer ends, a
 * pending UImgr.autoToNextPanel callback runs once.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpPanel : UIPanelBase
{
    public static PowerUpPanel instance;

    public NumberController powerPanel;

    private int powerValue;

    public Transform greenArrow;//出现绿色向上的箭头
    private Vector3 greenArrowOriginPos;

    void Awake()
    {
        instance = this;
        // The start position is captured once, so every show can reset the arrow to the same place
        // before animating it.
        greenArrowOriginPos = greenArrow.localPosition;
    }

    //设置开始移动箭头协程
    void OnEnable()
    {
        greenArrow.localPosition = greenArrowOriginPos;
        // Three chained moves: up 600 units, then 40 more, then 600 more, at 0.5 s each.
        // SetUpdate(true) makes the tweens run on unscaled time, so they still play while
        // Time.timeScale is 0.
        greenArrow.DOLocalMoveY(greenArrowOriginPos.y + 600, 0.5f).SetUpdate(true).OnComplete(() =>
        {
            greenArrow.DOLocalMoveY(greenArrow.localPosition.y + 40, 0.5f).SetUpdate(true).OnComplete(() =>
            {
                greenArrow.DOLocalMoveY(greenArrow.localPosition.y + 600, 0.5f).SetUpdate(true);
            });
        });
        this.StartCoroutine(SetDelayDisappearSelf());
    }

    //功能：设置提示自己
    public static void SetOpenSelf(int power)
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.powerUpPanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        instance.transform.localPosition = new Vector3(0, 0, -1790);
        instance.powerValue = power;

        GameHelper.SetActiveSafely(instance.powerPanel.gameObject, true);
        instance.powerPanel.SetTargetNumber(instance.powerValue);
        UImgr.instance.oldTotalPower = power;
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundPowerUp], MusicType.Sound, false);
    }

    private System.Collections.IEnumerator SetDelayDisappearSelf()
    {
        yield return new WaitForSeconds(2);
        GameHelper.SetActiveSafely(gameObject, false);
        // The callback is cleared right after it runs, so a queued follow-up panel opens once and
        // not on every later power-up.
        if (UImgr.instance.autoToNextPanel != null)
        {
            UImgr.instance.autoToNextPanel();
            UImgr.instance.autoToNextPanel = null;
        }
    }
}
