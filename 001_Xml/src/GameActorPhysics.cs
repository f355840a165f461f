/*
 * Moves the player: forward along z at m_moveSpeed once the game has begun, up by a jump and down
 * by gravity. The ground is the height of the road under the player (the last road piece it
 * entered); a player above it falls, a fall that comes down to it lands, and so does a collision
 * the engine reports. Pass-through platforms and walls hold the player at the height they put it,
 * and springs, ropes and balloons carry it (no own motion). Without gravity it stays where it is.
 */
using UnityEngine;

public class GameActorPhysics : MonoBehaviour
{
    [HideInInspector]
    public GameActorFlags m_flags;
    [HideInInspector]
    public Rigidbody m_rigid;
    [HideInInspector]
    public GameActorStateMachine m_stateMachine;

    [HideInInspector]
    public float m_moveSpeed;
    /// <summary>
    /// 正常跑动速度（关卡速度）
    /// </summary>
    public float m_originalMoveSpeed = 8f;
    /// <summary>
    /// 起始速度，下坡时在此基础上加速
    /// </summary>
    [HideInInspector]
    public float originJumpSpeed;
    public float m_jumpSpeed = 10f;
    public float m_gravity = 30f;

    [HideInInspector]
    public bool m_isOnFloor = true;

    private float m_velocityY;
    private float m_groundY;
    private bool m_isOnPlat;
    private float m_platY;

    void Start()
    {
        if (UImgr.instance != null && UImgr.instance.curLevelSpeed > 0)
        {
            m_originalMoveSpeed = UImgr.instance.curLevelSpeed;
        }
        originJumpSpeed = m_originalMoveSpeed;
        m_moveSpeed = m_originalMoveSpeed;
        m_groundY = transform.position.y;
    }

    void OnCollisionEnter(Collision other)
    {
        SetOnFloor();
    }

    void OnTriggerEnter(Collider other)
    {
        Ground road = other.GetComponent<Ground>();
        if (road != null)
        {
            m_groundY = road.transform.position.y;
        }
    }

    public bool GetIsOnFloor()
    {
        return m_isOnFloor;
    }

    /// <summary>
    /// 在空中且不再上升
    /// </summary>
    public bool GetIsFalling()
    {
        return !m_isOnFloor && m_velocityY <= 0f;
    }

    public void Jump()
    {
        m_isOnFloor = false;
        m_velocityY = m_jumpSpeed;
    }

    /// <summary>
    /// 落地
    /// </summary>
    public void SetOnFloor()
    {
        m_isOnFloor = true;
        m_velocityY = 0f;
        if (m_flags != null)
        {
            m_flags.m_jumpTimes = 0;
        }
    }

    /// <summary>
    /// 失去坐骑：坐骑带来的额外速度取消（停着的角色仍停着）
    /// </summary>
    public void ResetSpeedLoseMount()
    {
        if (m_moveSpeed > m_originalMoveSpeed)
        {
            m_moveSpeed = m_originalMoveSpeed;
        }
    }

    public void ResetNormalSpeed()
    {
        m_moveSpeed = m_originalMoveSpeed;
    }

    public void UpdatePhysics(float dt)
    {
        //被弹簧、绳子、气球带着走
        if (m_flags.m_isOnSpring || m_flags.m_isOnRope || m_flags.m_isOnBallon)
        {
            m_isOnFloor = false;
            m_velocityY = 0f;
            m_flags.m_jumpTimes = 0;
            return;
        }

        Vector3 pos = transform.position;
        if (!GameManager.instance.stateBeforeBeginGame)
        {
            pos.z += m_moveSpeed * dt;
        }

        if (!m_rigid.useGravity)
        {
            if (!m_isOnFloor)
            {
                SetOnFloor();
            }
        }
        else if (m_isOnFloor && pos.y > m_groundY)
        {
            //路面在脚下更低处（如复活点抬高了1米）：落下去
            m_isOnFloor = false;
        }

        //过平台或墙托住角色
        if (!m_flags.m_isOnCrossPlane && !m_flags.m_isOnWalkableWall)
        {
            m_isOnPlat = false;
        }
        else if (!m_isOnPlat)
        {
            m_isOnPlat = true;
            m_platY = pos.y;
            m_isOnFloor = false;
        }

        if (!m_isOnFloor)
        {
            m_velocityY -= m_gravity * dt;
            pos.y += m_velocityY * dt;
            if (m_isOnPlat && m_velocityY <= 0f && pos.y <= m_platY)
            {
                pos.y = m_platY;
                m_velocityY = 0f;
                m_flags.m_jumpTimes = 0;
            }
            else if (m_velocityY <= 0f && pos.y <= m_groundY)
            {
                pos.y = m_groundY;
                transform.position = pos;
                SetOnFloor();
            }
        }
        transform.position = pos;
    }
}
