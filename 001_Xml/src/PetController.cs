/*
 * The pet at the root of Pet/Pet{id}. It follows the player at an offset and drives its
 * PetStateController: Show when it comes with the run, SpecialShow when it is called during the
 * run, then Idle, and Attack whenever the player attacks.
 */
using UnityEngine;

public class PetController : EnemyActor
{
    /// <summary>
    /// 相对玩家的位置
    /// </summary>
    public Vector3 m_followOffset = new Vector3(-1f, 1.5f, -1f);
    public float m_followSpeed = 5f;

    public override void Start()
    {
        base.Start();
        esController = GetComponent<BiontStateController>();
        esController.SetInit();
        esController.SetChangeState(GameManager.instance.stateBeforeBeginGame ? BiontState.Show : BiontState.SpecialShow);
    }

    void Update()
    {
        GameActor player = GameManager.instance.Player;
        float t = m_followSpeed * Time.deltaTime;
        if (t > 1f)
        {
            t = 1f;
        }
        transform.position += (player.transform.position + m_followOffset - transform.position) * t;

        if (esController != null && esController.curState == BiontState.Idle)
        {
            ActionType state = player.m_stateMachine.GetCurrentState();
            if (state == ActionType.Attack || state == ActionType.MountAttack)
            {
                esController.SetChangeState(BiontState.Attack);
            }
        }
    }
}
