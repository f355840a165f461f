/*
 * Plays a boss intro each time the object is enabled. The panel slides to local x 0 in 0.3 s, and
 * the name image then pops from scale 5 down to 1. One second after enable, both images fade out
 * over 1 s, and the object then deactivates itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BossIntroduction : MonoBehaviour
{
    public Image backImg;
    public Image bossNameImg;
    Vector3 originPos;

    void Awake()
    {
        // Captured once, so every re-enable restarts the slide from the starting position set in
        // the scene.
        originPos = transform.localPosition;
        bossNameImg.transform.localScale = Vector3.zero;
    }

    void OnEnable()
    {
        ResetInfo();
        StartCoroutine(SetShowBossIntroduction());
    }
    void ResetInfo()
    {
        GameHelper.SetSprite(bossNameImg, BossDataMgr.instance.GetBossData().bossName);
        transform.localPosition = originPos;
        bossNameImg.transform.localScale = Vector3.zero;
        backImg.color = new Color(1, 1, 1, 1);
        bossNameImg.color = new Color(1, 1, 1, 1);
    }
    IEnumerator SetShowBossIntroduction()
    {
        transform.DOLocalMoveX(0, 0.3f).OnComplete(() =>
        {
            bossNameImg.transform.localScale = new Vector3(5, 5, 5);
            bossNameImg.transform.DOScale(1, 0.2f);
        });
        yield return new WaitForSeconds(1);
        backImg.DOFade(0, 1);
        bossNameImg.DOFade(0, 1).OnComplete(() => {
            GameHelper.SetActiveSafely(gameObject, false); });
    }
}
