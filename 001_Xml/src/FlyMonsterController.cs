/*
 * Drives a flying enemy that, once the player triggers it, flies in from above, along a curved
 * path from ahead, or straight to a target point, and then idles. SetEnterTrigger picks the entry
 * from showType, puts the state controller into Show and starts a DOTween move toward targetTran.
 * FlyMonsterShowState later returns it to Idle and clears isMoving. While the GayBoss fight or its
 * transformation is running, the monster starts at zero scale and switches itself off as soon as
 * it becomes visible.
 */
using DG.Tweening;
using UnityEngine;

public class FlyMonsterController : NormalEnemyController
{
    public FlyMonsterShowType showType;                 
    public Transform targetTran;
    [HideInInspector]
    public bool isMoving;
    public float upShowTime = 1f;
    public float forwardShowTime = 1.8f;
    public GameObject deathEffect;

    Vector3 originScale;

    private void OnBecameVisible()
    {
        // && binds tighter than ||, so this reads as (Boss difficulty and GayBoss type) or the
        // global transform flag.
        if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss && BossDataMgr.instance.currentBossType == BossType.GayBoss ||
            GameManager.instance.isInGayBossTransformstate)
        {
            // If the parent sits on the Monster layer, the whole parent group is turned off rather
            // than just this object.
            if (transform.parent.gameObject.layer == LayerMask.NameToLayer("Monster"))
            {
                GameHelper.SetActiveSafely(transform.parent.gameObject, false);
            }
            else
            {
                GameHelper.SetActiveSafely(gameObject, false);
            }
        }
        else
        {
            // Outside the GayBoss case, the scale recorded in Start is put back here, undoing any
            // zero scale set there.
            transform.localScale = originScale;
        }
    }

    public override void Start()
    {
        base.Start();

        originScale = transform.localScale;
        // Same condition as OnBecameVisible: the monster is shrunk to nothing so it never shows
        // during the boss sequence.
        if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss && BossDataMgr.instance.currentBossType == BossType.GayBoss ||
            GameManager.instance.isInGayBossTransformstate)
        {
            transform.localScale = Vector3.zero;

            // Unity only sends OnBecameVisible to objects with a renderer, so one is added if
            // missing; that callback then turns the monster off.
            if (gameObject.GetComponent<MeshRenderer>() == null)
            {
                gameObject.AddComponent<MeshRenderer>();
            }
        }
       
        if (esController != null)
        {
            esController.SetChangeState(BiontState.Idle);
        }
    }

    void FixedUpdate()
    {
        if (isMoving)
        {
            // Translate uses local space here, so the monster moves along its own forward axis at
            // the player's current speed and keeps pace while it flies in.
            transform.Translate(Vector3.forward * player.GetMoveSpeed() * Time.deltaTime);
        }
    }

    public override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
       
    }

    //当玩家触发飞行怪物时，根据飞行怪物特性，从类型生成从不同方向飞入
    public override void SetEnterTrigger()
    {
        base.SetEnterTrigger();
        // Stay has no branch, so a Stay monster keeps its current state when triggered.
        if (showType == FlyMonsterShowType.Up)
        {
            esController.SetChangeState(BiontState.Show);
            SetShowFromUp();
        }
        else if (showType == FlyMonsterShowType.Forward)
        {
            esController.SetChangeState(BiontState.Show);
            SetShowFromForward();
        }
        else if (showType == FlyMonsterShowType.RedDragonStay)
        {
            esController.SetChangeState(BiontState.Show);
            SetShowRedDragon();
        }
    }

    //飞行怪物从上而下飞入，控制垂直位置的运动
    private void SetShowFromUp()
    {
        // Only the Up entry sets isMoving, so only this entry is carried forward by FixedUpdate
        // during the tween.
        isMoving = true;
        // Only the y coordinate is tweened; forward motion comes from FixedUpdate.
        transform.DOMoveY(targetTran.position.y, upShowTime);
    }

    //飞行怪物从前方飞入，沿路径运动到目标位置
    private void SetShowFromForward()
    {
        float speed = player.GetMoveSpeed();
        // Speed is capped at 10 before the offset is worked out.
        if (speed > 10f)
        {
            speed = 10f;
        }

        // This moves targetTran itself. Example: speed 10 and forwardShowTime 1.8 give +5.4 on z;
        // speed 5 gives (5-7)*1.8 = -3.6.
        targetTran.position = new Vector3(targetTran.position.x, targetTran.position.y, targetTran.position.z + (speed-7) * forwardShowTime);

        // Four waypoints: the start, a point 2 units lower, a point 2 right, 2 up and 8 short of
        // the target, then the target itself. DOPath smooths them into a Catmull-Rom curve.
        Vector3[] via = new Vector3[4];
        via[0] = transform.position;
        via[1] = new Vector3(transform.position.x, transform.position.y - 2, transform.position.z);
        via[2] = new Vector3(targetTran.position.x + 2, targetTran.position.y + 2, targetTran.position.z - 8);
        via[3] = targetTran.position;
        transform.DOPath(via, forwardShowTime, PathType.CatmullRom, PathMode.Full3D, 10);
    }

    public void SetShowRedDragon()
    {
        // Without a target there is nothing to fly to, so the monster stays where it is.
        if(targetTran == null)
        {
            return;
        }
        transform.DOMove(targetTran.position, upShowTime);
    }

    public override void OnHit(float damage, bool isSkillHit)
    {
        base.OnHit(damage, isSkillHit);

        // base.OnHit is expected to lower m_hp. At zero or below, the death effect is taken from
        // the pool at the current position and the monster is turned off.
        if (m_hp <= 0)
        {
            //空中怪物爆炸特效
            UIObjectPool.instance.GetObjectByName(deathEffect, null, true, false, transform.position);
            GameHelper.SetActiveSafely(gameObject, false);
        }
    }

    public enum FlyMonsterShowType
    {
        Up,
        Forward,
        Stay,
        RedDragonStay,
    }
}
