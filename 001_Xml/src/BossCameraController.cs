/*
 * The camera of the boss's entrance. It waits hidden; the game shows it when the boss appears,
 * placed before the boss and looking at it. The boss's Show state moves it in a second step, and at
 * the end of the show it goes back to the main camera's place and hands the view back through the
 * boss's SetRecoveryNormalState.
 */
using DG.Tweening;
using UnityEngine;

public class BossCameraController : MonoBehaviour
{
    public static BossCameraController instance;

    /// <summary>
    /// 出场时相对Boss的位置
    /// </summary>
    public Vector3 firstStepOffset = new Vector3(0, 3, -10);
    public float lastStepTime = 0.5f;

    void Awake()
    {
        instance = this;
        GameHelper.SetActiveSafely(gameObject, false);
    }

    void OnEnable()
    {
        if (GameManager.instance.currentBoss != null)
        {
            Transform boss = GameManager.instance.currentBoss.transform;
            transform.position = boss.position + firstStepOffset;
            transform.LookAt(boss);
        }
    }

    public void SetGayBossCamSecondStep(Vector3 target, float duration)
    {
        transform.DOKill();
        transform.DOMove(target, duration);
    }

    public void SetGayBossCamTheLastStep()
    {
        transform.DOKill();
        transform.DOMove(GameManager.instance.m_mainCameraFollow.transform.position, lastStepTime).OnComplete(() =>
        {
            if (GameManager.instance.currentBoss != null)
            {
                GameManager.instance.currentBoss.GetComponent<BaseBossController>().SetRecoveryNormalState();
            }
        });
    }
}
