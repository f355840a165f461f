/*
 * Idle state for the GayBoss: while the boss is following the player, it waits 3 seconds and then
 * starts one of the two attacks.
 */
using UnityEngine;

public class GayBossIdleState : BiontBaseAction
{
    private BaseBossController basebosscont;        //用来控制boss是否在移动状态
    private float idleStateLastTime;
    private float idleStateLastTimer;

    public GayBossIdleState(EnemyActor eactor)
        : base(eactor, BiontState.Idle)
    {
        idleStateLastTime = 3f;
        // This starting value is replaced by 0 in SetStateBegin, so every stay in Idle waits the
        // full 3 seconds.
        idleStateLastTimer = 1f;
    }

    public override void SetStateBegin()
    {
        base.SetStateBegin();
        idleStateLastTimer = 0;
        // Looked up on each begin, because the controller is needed to read bossState.
        basebosscont = eActor.GetComponent<BaseBossController>();
    }

    public override void SetStateLast()
    {
        base.SetStateLast();

        // The wait only counts while the boss is in Move, so it is frozen during Recovery and
        // after death.
        if (basebosscont.bossState != StoneBossState.Move)
        {
            return;
        }

        idleStateLastTimer += Time.deltaTime;
        if (idleStateLastTimer >= idleStateLastTime)
        {
            // Random.value lies in 0 to 1, so about one time in five picks Attack and otherwise
            // Attack2.
            if (Random.value > 0.8f)
            {
                esController.SetChangeState(BiontState.Attack);
            }
            else
            {
                esController.SetChangeState(BiontState.Attack2);
            }
        }
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
