/*
 * Moves a goblin ahead of the player along its own forward axis in FixedUpdate, using a small
 * speed state machine whose speeds are the player's speed plus or minus 2, so the gap to the
 * player grows and shrinks. The goblin does nothing while in Stay, which only SetEnterTrigger
 * leaves. From then on, a life timer sends it to End, where it outruns the player and deactivates,
 * clearing the game's goblin flag. Its attack state calls SetThrowBullet and its jump state calls
 * SetJump.
 */
using UnityEngine;
using DG.Tweening;


public class GoblinController : NormalEnemyController
{
	public GameObject[] throwBullets;

	public Transform bulletBornPos;

    public float jumpSpeed = 7;

    /// <summary>
    /// Gap band used only at the band edges: decelerating flips once the goblin is nearer than the
    /// minimum, and accelerating flips once it is farther than the maximum.
    /// </summary>
    public float minDistanceToPlayer = 2;
    public float maxDistanceToPlayer = 6;
    /// <summary>
    /// Seconds spent at the player's speed before choosing to accelerate or decelerate.
    /// </summary>
    public float normalMoveTime = 3;
    /// <summary>
    /// Seconds of active running before the goblin enters End and runs off.
    /// </summary>
    public float goblinLife = 60;

    GoblinState curState;

    enum GoblinState
    {
        Stay,
        Accelerate,//加速;
        Decelerate,//减速
        NormalMove,//正常移动
        End,
    }
    float moveSpeed;

    /// <summary>
    /// True while the goblin is running. It is cleared when the player's hp drops to 0 so the
    /// goblin idles, and set again on the next fixed step with hp above 0, which restarts it with
    /// SpecialShow and Accelerate.
    /// </summary>
    bool isActive = false;

    Rigidbody rigid;

    float normalMoveTimer;

    float goblinLifeTimer;

    #region start
    public override void Start()
    {
        base.Start();
        this.rigid = GetComponent<Rigidbody>();
        curState = GoblinState.Stay;
        if (this.esController != null)
        {
            this.esController.SetChangeState(BiontState.Idle);
        }
    }
    #endregion    

    #region update
    void FixedUpdate()
    {
        if (curState == GoblinState.Stay)
        {
            return;
        }
        // While the player is dead, the goblin switches to Idle once and then stands still on each
        // fixed step.
        if (GameManager.instance.Player.m_flags.m_hp <= 0)
        {
            if (isActive)
            {
                isActive = false;
                esController.SetChangeState(BiontState.Idle);
            }
            return;
        }
        if (!this.isActive)
        {
            this.isActive = true;
            this.esController.SetChangeState(BiontState.SpecialShow);
            curState = GoblinState.Accelerate;
        }
        //让生命时间开始走
        if(this.isActive && curState != GoblinState.End)
        {
            // Time spent while the player is dead does not count, because the method returns
            // before this point.
            goblinLifeTimer += Time.deltaTime;
            if (goblinLifeTimer >= goblinLife)
            {
                goblinLifeTimer = 0;
                curState = GoblinState.End;
            }

        }
        var distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);

        // Direction flips only at the band edges, with even odds between the opposite extreme and
        // NormalMove. For example, decelerating to 1.5 units from the player with a minimum of 2
        // gives either Accelerate (replaying SpecialShow) or NormalMove.
        if (curState == GoblinState.Decelerate && distanceToPlayer < minDistanceToPlayer)
        {
            if (UnityEngine.Random.value < 0.5f)
            {
                curState = GoblinState.Accelerate;
                esController.SetChangeState(BiontState.SpecialShow);
            }
            else
            {
                curState = GoblinState.NormalMove;
            }
        }
        else if (curState == GoblinState.Accelerate && distanceToPlayer > maxDistanceToPlayer)
        {
            if (UnityEngine.Random.value < 0.5f)
            {
                curState = GoblinState.Decelerate;
            }
            else
            {
                curState = GoblinState.NormalMove;
            }
        }

        if (curState == GoblinState.Accelerate)
        {
            // Translate works in local space, so the goblin moves along its own facing at the
            // player's speed plus 2 units per second.
            transform.Translate(Vector3.forward * GetAccelerate() * Time.deltaTime);
        }
        else if (curState == GoblinState.Decelerate)
        {
            transform.Translate(Vector3.forward * GetDecelerate() * Time.deltaTime);
        }
        else if (curState == GoblinState.NormalMove)
        {
            normalMoveTimer += Time.deltaTime;
            if (normalMoveTimer >= normalMoveTime)
            {
                normalMoveTimer = 0;
                if (UnityEngine.Random.value < 0.5f)
                {
                    curState = GoblinState.Accelerate;
                }
                else
                {
                    curState = GoblinState.Decelerate;
                }
            }
            transform.Translate(Vector3.forward * GetNormalMove() * Time.deltaTime);
        }
        //奔跑消失;
        else if (curState == GoblinState.End)
        {
            transform.Translate(Vector3.forward * GetAccelerate() * Time.deltaTime);
            var distanceToPlayerII = Vector3.Distance(transform.position, player.transform.position);
            // At 14 units from the player it deactivates and clears the game's goblin flag, so the
            // next SetEnterTrigger can claim it.
            if (distanceToPlayerII >= 14)
            {
                GameManager.instance.isExistGoblin = false;
                GameHelper.SetActiveSafely(this.gameObject, false);
            }
        }
    }
    #endregion
    /// <summary>
    /// Only one goblin may hold the game flag: if the flag is already set this one is deactivated,
    /// otherwise it claims the flag. It is then detached from its parent, so moving the parent no
    /// longer carries it, and starts accelerating with a fresh life timer.
    /// </summary>
    public override void SetEnterTrigger()
    {
        base.SetEnterTrigger();
        if (GameManager.instance.isExistGoblin)
        {
            GameHelper.SetActiveSafely(this.gameObject, false);
        }
        else
        {
            GameManager.instance.isExistGoblin = true;
        }
        transform.SetParent(null);
        this.esController.SetChangeState(BiontState.SpecialShow);
        curState = GoblinState.Accelerate;
        this.isActive = true;
        goblinLifeTimer = 0;
    }

    public void SetJump()
    {
        // Replaces the whole Rigidbody velocity, so any horizontal velocity is dropped at the
        // start of the jump.
        this.rigid.velocity = new Vector3(0, jumpSpeed, 0);
    }

    public float GetAccelerate()
    {
        return this.player.GetMoveSpeed() + 2;
    }

    public float GetDecelerate()
    {
        // Becomes negative when the player moves slower than 2 units per second, and then the
        // goblin moves backwards.
        return this.player.GetMoveSpeed() - 2;
    }

    public float GetNormalMove()
    {
        return this.player.GetMoveSpeed();
    }

    public void SetThrowBullet()
    {
        // Even odds. The first prefab comes out of the pool at bulletBornPos; the second must
        // carry a Coin component and is told to start falling.
        if (UnityEngine.Random.value < 0.5f)
        {
            UIObjectPool.instance.GetObjectByName(this.throwBullets[0], null, true, false, bulletBornPos.position);
        }
        else
        {
            GameObject coinRef = UIObjectPool.instance.GetObjectByName(this.throwBullets[1], null, true, false, bulletBornPos.position);
            coinRef.GetComponent<Coin>().SetBeginDown();
        }
    }

}
