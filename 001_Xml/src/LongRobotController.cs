/*
 * Robot enemy that moves into place when its trigger fires. The Up type tweens its height while
 * drifting backwards at the player's speed, and the Forward type follows a curved path to a target
 * transform; both switch to SpecialShow when the tween completes. Right only plays Attack, and
 * Stay does nothing more. During the GayBoss boss stage it is deactivated as soon as it is seen,
 * and on death it spawns a pooled effect and deactivates.
 */
using UnityEngine;
using DG.Tweening;


public class LongRobotController : NormalEnemyController
{
    public enum LongRobotShowType
    {
        Up,
        Right,
        Forward,
        Stay
    }
    public LongRobotShowType showTyp = LongRobotShowType.Up;
    public Transform targetTran;
    public GameObject deathEffect;
    public GameObject showEffect;

    public float upShowTime = 1;
    public float rightShowTime = 1;
    public float forwardShowTime = 1;
    /// <summary>
    /// Set only during the rise from above, which makes FixedUpdate move the robot along local
    /// minus z at the player's speed.
    /// </summary>
    bool isMoving = false;

    /// <summary>
    /// Unity calls this when the object's renderer becomes visible to any camera. In the GayBoss
    /// stage it hides its parent instead of itself when the parent is on the Monster layer.
    /// </summary>
    void OnBecameVisible()
    {
        if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss && BossDataMgr.instance.currentBossType == BossType.GayBoss)
        {

            if (this.transform.parent.gameObject.layer == LayerMask.NameToLayer(Layers.Monster))
            {
                GameHelper.SetActiveSafely(this.transform.parent.gameObject, false);
            }
            else {

                GameHelper.SetActiveSafely(this.gameObject, false);
            }
          
        }
    }
    #region start
    public override void Start()
    {
        base.Start();
        if (this.esController != null)
        {
            this.esController.SetChangeState(BiontState.Idle);
        }
    }
    #endregion

    #region update
    void FixedUpdate()
    {
        if (this.isMoving)
        {
            transform.Translate(-Vector3.forward * player.GetMoveSpeed() * Time.deltaTime);
        }
    }
    #endregion

    public override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }

    public override void SetEnterTrigger()
    {
        base.SetEnterTrigger();
        if (this.showTyp == LongRobotShowType.Up)
        {
            this.esController.SetChangeState(BiontState.Show);
            SetShowFromUp();
        
        }
        else if (this.showTyp == LongRobotShowType.Right)
        {
            this.esController.SetChangeState(BiontState.Attack);
        }
        else if (this.showTyp == LongRobotShowType.Forward)
        {
            if (this.showEffect != null)
            {
                GameHelper.SetActiveSafely(this.showEffect, true);
            }
            this.esController.SetChangeState(BiontState.Show);
            SetShowFromForward();
        }

    }

    /// <summary>
    /// DOMoveY changes only the y coordinate over upShowTime seconds; the completion callback stops
    /// the backward drift and moves to SpecialShow.
    /// </summary>
    void SetShowFromUp()
    {
        isMoving = true;
        transform.DOMoveY(targetTran.position.y, this.upShowTime).OnComplete(delegate ()
        {
            this.isMoving = false;
            this.esController.SetChangeState(BiontState.SpecialShow);
        });
    }

    /// <summary>
    /// The target moves on z by (speed minus 7) times forwardShowTime, with speed capped at 10. For
    /// example, speed 9 and time 1 push it 2 units forward, and speed 5 pulls it 2 back. The shift
    /// is written into targetTran itself, so repeated calls accumulate.
    /// </summary>
    void SetShowFromForward()
    {
        var playerSpeed = this.player.GetMoveSpeed();
        if (playerSpeed > 10f) playerSpeed = 10f;
        this.targetTran.position = new Vector3(targetTran.position.x, 
                                              targetTran.position.y, 
                                              targetTran.position.z + (playerSpeed-7) * this.forwardShowTime);
        // A Catmull-Rom path from the current position, up 2 units, through a point 2 right, 2 up
        // and 8 short of the target on z, ending on the target.
        Vector3[] waypoints =
        {
             transform.position,
             new Vector3(transform.position.x,transform.position.y + 2,transform.position.z),
             new Vector3(targetTran.position.x + 2,targetTran.position.y + 2,targetTran.position.z - 8),
             targetTran.position,
        };
        // The final argument is the path resolution, the number of points each curved segment is
        // sampled with.
        transform.DOPath(waypoints,this.forwardShowTime,PathType.CatmullRom, PathMode.Full3D,10).OnComplete(delegate () 
        {
            this.esController.SetChangeState(BiontState.SpecialShow);
        });
        
    }

    /// <summary>
    /// After the base hit lowers m_hp, a robot at 0 or below spawns the pooled death effect where
    /// it stands and is deactivated.
    /// </summary>
    public override void OnHit(float damage, bool isSkillHit=false)
    {
        base.OnHit(damage, isSkillHit);
        if (this.m_hp <= 0)
        {

            UIObjectPool.instance.GetObjectByName(this.deathEffect, null, true, false, transform.position);
            GameHelper.SetActiveSafely(this.gameObject, false);
        }
    }
}
