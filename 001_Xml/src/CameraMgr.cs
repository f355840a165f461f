/*
 * The hero-select camera in the menu scene. SetTarget shows the hero model and moves the camera in
 * front of it along the current track: trackId is the number of places between the two heroes
 * (GetTrack), and the origin track places the camera at once. The hero's property panel is hidden
 * while the camera moves; on arrival the hero-select panel shows the hero's price and the property
 * panel (shown again, so that it refreshes for this hero).
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CameraMgr : MonoBehaviour
{
    public static CameraMgr instance;

    public GameObject myCamera;
    public int trackId;
    public int originTrackId;
    /// <summary>
    /// 镜头在角色前方的距离（z）与高度（y）
    /// </summary>
    public Vector3 offsetToTarget = new Vector3(0, 1.5f, 5f);
    /// <summary>
    /// 每经过一个角色所用时间
    /// </summary>
    public float moveTimePerTrack = 0.5f;

    private GameObject targetHero;
    private float moveTime;

    void Awake()
    {
        instance = this;
    }

    public void SetTarget(GameObject hero)
    {
        GameHelper.SetActiveSafely(hero, true);
        targetHero = hero;
        if (SelectRolePanelMgr.instance != null)
        {
            GameHelper.SetActiveSafely(SelectRolePanelMgr.instance.playerPropertyPanel, false);
        }
        Vector3 targetpos = hero.transform.position + hero.transform.forward * offsetToTarget.z + Vector3.up * offsetToTarget.y;
        moveTime = trackId == originTrackId ? 0 : Mathf.Abs(trackId - originTrackId) * moveTimePerTrack;
        myCamera.transform.DOMove(targetpos, moveTime);
        StartCoroutine("SetArriveTarget");
    }

    /// <summary>
    /// 到达角色后显示角色价格和该角色的属性面板
    /// </summary>
    IEnumerator SetArriveTarget()
    {
        yield return new WaitForSeconds(moveTime);
        myCamera.transform.LookAt(targetHero.transform);
        if (SelectRolePanelMgr.instance != null)
        {
            SelectRolePanelMgr.instance.SetShowPlayerPrice();
            GameHelper.SetActiveSafely(SelectRolePanelMgr.instance.playerPropertyPanel, true);
        }
    }

    /// <summary>
    /// 两个角色之间的轨道
    /// </summary>
    public int GetTrack(int fromhero, int tohero)
    {
        return originTrackId + Mathf.Abs(tohero - fromhero);
    }

    public void SetStopCurAllDoTween()
    {
        myCamera.transform.DOKill();
    }

    public void SetStopCurAllCoroutine()
    {
        StopCoroutine("SetArriveTarget");
    }
}
