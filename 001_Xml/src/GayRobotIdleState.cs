/*
 * Idle state of the boss robot: a timer reset on entry grows by the frame time on each update, and
 * once it reaches the wait time it picks one of three attack states at random.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class GayRobotIdleState : BiontBaseAction
{
    float idleStateLastTime = 3.0f;
    /// <summary>
    /// The starting value is overwritten by SetStateBegin, so each idle spell waits the full
    /// idleStateLastTime.
    /// </summary>
    float idleStateLastTimer = 2.0f;

    public GayRobotIdleState(EnemyActor eactor) : base(eactor, BiontState.Idle)
    {
    }
    public override void SetStateBegin()
    {
        base.SetStateBegin();
        idleStateLastTimer = 0.0f;
    }
    public override void SetStateLast()
    {
        base.SetStateLast();
        idleStateLastTimer += Time.deltaTime;
        if (idleStateLastTimer >= idleStateLastTime)
        {
            // One draw splits into 50% Attack, 30% Attack3 and 20% Attack2; for example, 0.65
            // falls in [0.5, 0.8) and selects Attack3.
            float randomValue = UnityEngine.Random.value;
            if (randomValue < 0.5f)
            {
                esController.SetChangeState(BiontState.Attack);
            }
            else if (randomValue >= 0.5f && randomValue < 0.8f)
            {
                esController.SetChangeState(BiontState.Attack3);
            }
            else if( randomValue >= 0.8f)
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
