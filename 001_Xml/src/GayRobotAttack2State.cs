/*
 * Second GayRobot attack: as the animation crosses 0.26 it starts the staggered ice effects once,
 * then returns to Idle when the clip ends.
 */
using UnityEngine;

public class GayRobotAttack2State : BiontBaseAction
{
    private float previousTime;
    private float currentTime;
    public GayRobotAttack2State(EnemyActor eactor)
        : base(eactor, BiontState.Attack2)
    {

    }

    public override void SetStateBegin()
    {
        base.SetStateBegin();
        previousTime = 0;
    }

    public override void SetStateLast()
    {
        base.SetStateLast();

        currentTime = esController.curStateInfo.normalizedTime;

        // previousTime starts at 0 on each begin, so this crossing fires once per entry.
        if (currentTime > 0.26f && previousTime < 0.26f)
        {
            eActor.GetComponent<GayRobotController>().SetShowAttack2Effect();
        }

        if (currentTime >= 1)
        {
            esController.SetChangeState(BiontState.Idle);
        }
        previousTime = currentTime;
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
