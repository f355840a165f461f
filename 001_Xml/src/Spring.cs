/*
 * Launches the player along a parent Spline on first contact. It plays a sound, counts the
 * achievement, shakes the animator and shows a pooled effect. It then finds which path point it
 * sits under and starts SplineMove from there, either at once or after a short Jump delay, handing
 * the tween to the player's guide line. Finally it puts the camera into close follow.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 弹簧
/// </summary>
public class Spring : MonoBehaviour
{
    public const string m_effectFile = "Effect/JumpEffect";

    public Animator m_anim;

    Tween tw;

    public bool m_isJump = false;

    bool m_isHit = false;
    public bool m_isdefaultCameraFollow = true;

    void OnTriggerEnter(Collider other)
    {
        // m_isHit is set on the first player contact and never cleared here, so each spring fires
        // once.
        if (m_isHit)
            return;

        if (other.CompareTag("Player"))
        {
            if (MusicMgr.instance != null)
                MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundSpring], MusicType.Sound, false);
            GameManager.instance.AddAchievemetnNum(AchievementType.StepOnSpring, 1);
            //进入触发弹跳
            m_isHit = true;
            if (m_anim != null)
                m_anim.SetTrigger("Shake");


            // The pooled effect is placed at the spring's position and rotation and given 0.5
            // through SetTime.
            GameObject effect = PoolManager.Instance.GetItemByAssetPath(m_effectFile);
            effect.transform.position = transform.position;
            effect.transform.rotation = transform.rotation;
            EffectRecy tempR = effect.GetComponent<EffectRecy>();
            tempR.SetTime(0.5f);


            // The spring must sit under a path point transform whose own parent holds the Spline.
            Spline tempSpline = transform.parent.parent.GetComponent<Spline>();

            // If the spring's parent is not one of the path points, the move starts from index 0.
            int pathIndex = 0;

            for (int i = 0; i < tempSpline.m_pathPoint.Length; i++)
            {
                if (transform.parent == tempSpline.m_pathPoint[i])
                {
                    pathIndex = i;
                    break;
                }
            }

            // In jump mode, the guide line tween and the earlier tween are killed now, and the
            // move itself waits for the Jump coroutine.
            if (m_isJump)
            {


                if (GameManager.instance.Player.GuideLineTween != null)
                    GameManager.instance.Player.GuideLineTween.Kill();

                if (tw != null)
                    tw.Kill();

                StartCoroutine(Jump(pathIndex, other.transform, tempSpline));
            }
            else
            {


                if (tw != null)
                    tw.Kill();

                // The earlier tween is killed first so it stops driving the player before the new
                // one starts.
                tw = tempSpline.SplineMove(other.transform, pathIndex);

                GameManager.instance.Player.OnGuideLine(tempSpline.speed, tw);

            }

            if (m_isdefaultCameraFollow)
            {
                GameManager.instance.m_mainCameraFollow.KeepCloseFollow(new CameraFollowInfo(new Vector3(10, 1.7f, 1.09f), 80, 1.0f));
            }
            else
            {
                GameManager.instance.m_mainCameraFollow.KeepCloseFollow();
            }
        }
    }


    /// <summary>
    /// Waits 0.03 seconds of scaled time, then starts the move from index and registers it with the
    /// player's guide line.
    /// </summary>
    IEnumerator Jump(int index, Transform target, Spline sp)
    {
        yield return new WaitForSeconds(0.03f);


        tw = sp.SplineMove(target, index);
        GameManager.instance.Player.OnGuideLine(sp.speed, tw);
    }

}
