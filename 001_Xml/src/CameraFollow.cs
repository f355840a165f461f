/*
 * The fight's main camera. It keeps its offset to the player, following the height of the ground the
 * player last stood on (GameActor reports it every fixed step), so jumps do not shake the view. On a
 * spring it follows close, at the player's own height, until the ride ends. It can pan to a relive
 * point and call back, and on a close kill it slows time and moves in for a moment.
 */
using System.Collections;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public static CameraFollow instace;

    /// <summary>
    /// 步行时与玩家的偏移
    /// </summary>
    public Vector3 m_offset = new Vector3(8.0f, 2.55f, 3.0f);
    /// <summary>
    /// 骑乘坐骑时与玩家的偏移
    /// </summary>
    public Vector3 m_mountOffset = new Vector3(9.0f, 3.0f, 3.0f);
    /// <summary>
    /// SetOffsetZ(true)时额外的Z偏移
    /// </summary>
    public float m_offsetZ = -3.0f;
    public Vector3 m_euler = new Vector3(0.0f, 270.0f, 0.0f);
    public float m_viewField = 60;
    public float m_damp = 5;
    /// <summary>
    /// 复活时镜头移动的时间
    /// </summary>
    public float m_reliveMoveTime = 1;
    /// <summary>
    /// 击杀时镜头拉近的时间（真实时间）
    /// </summary>
    public float m_killMoveTime = 0.5f;

    [HideInInspector]
    public bool m_isCloseFollow;
    /// <summary>
    /// 击杀怪物时镜头移动的状态，0为没有移动
    /// </summary>
    [HideInInspector]
    public int moveCamWhenKillMonster;

    private Transform m_target;
    private float m_followY;
    private bool m_isFollow = true;
    private bool m_isOffsetZ;
    private Vector3 m_curOffset;
    private Vector3 m_killOffset;
    private CameraFollowInfo m_closeInfo;
    private Camera m_camera;

    void Awake()
    {
        instace = this;
        m_camera = GetComponent<Camera>();
        m_curOffset = m_offset;
    }

    void LateUpdate()
    {
        if (!m_isFollow || m_target == null)
        {
            return;
        }
        if (m_isCloseFollow && !GameManager.instance.Player.m_flags.m_isOnSpring)
        {
            m_isCloseFollow = false;
            SetViewField(m_viewField);
        }
        Vector3 pos = GetFollowPos();
        float damp = m_isCloseFollow ? m_closeInfo.damp * m_damp : m_damp;
        pos.y = Mathf.Lerp(transform.position.y, pos.y, Mathf.Clamp(damp * Time.deltaTime, 0, 1));
        transform.position = pos;
    }

    Vector3 GetFollowPos()
    {
        Vector3 pos;
        if (m_isCloseFollow)
        {
            pos = m_target.position + m_closeInfo.offset;
        }
        else
        {
            pos = new Vector3(m_target.position.x, m_followY, m_target.position.z) + m_curOffset;
        }
        if (m_isOffsetZ)
        {
            pos.z += m_offsetZ;
        }
        return pos + m_killOffset;
    }

    void SetViewField(float viewfield)
    {
        if (m_camera != null)
        {
            m_camera.fieldOfView = viewfield;
        }
    }

    /// <summary>
    /// 设置跟随目标及其所在地面的高度
    /// </summary>
    public void SetFollowTarget(Transform target, float y)
    {
        m_target = target;
        m_followY = y;
    }

    public void StopFollow()
    {
        m_isFollow = false;
    }

    /// <summary>
    /// 重新跟随，镜头直接回到玩家身边
    /// </summary>
    public void Refollow()
    {
        m_isFollow = true;
        m_isCloseFollow = false;
        SetViewField(m_viewField);
        m_target = GameManager.instance.Player.transform;
        m_followY = m_target.position.y;
        SetChangeOffsetAboutMount();
        transform.eulerAngles = m_euler;
        transform.position = GetFollowPos();
    }

    /// <summary>
    /// 弹簧上近距离跟随，保持当前偏移
    /// </summary>
    public void KeepCloseFollow()
    {
        KeepCloseFollow(new CameraFollowInfo(m_curOffset, m_viewField, 1));
    }

    public void KeepCloseFollow(CameraFollowInfo info)
    {
        m_closeInfo = info;
        m_isCloseFollow = true;
        SetViewField(info.viewField);
    }

    /// <summary>
    /// 根据是否骑乘坐骑设置偏移
    /// </summary>
    public void SetChangeOffsetAboutMount()
    {
        m_curOffset = GameManager.instance.Player.m_flags.m_isEquipMount ? m_mountOffset : m_offset;
    }

    public void SetOffsetZ(bool isoffset)
    {
        m_isOffsetZ = isoffset;
    }

    /// <summary>
    /// 复活时镜头移到复活点，到达后回调
    /// </summary>
    public void SetBeginMoveCamWhenRelive(Vector3 target, Callback_Void_Void onarrive)
    {
        StopFollow();
        StartCoroutine(SetMoveCamWhenRelive(target, onarrive));
    }

    IEnumerator SetMoveCamWhenRelive(Vector3 target, Callback_Void_Void onarrive)
    {
        Vector3 begin = transform.position;
        Vector3 end = target + m_curOffset;
        float timer = 0;
        while (timer < m_reliveMoveTime)
        {
            timer += Time.deltaTime;
            transform.position = Vector3.Lerp(begin, end, timer / m_reliveMoveTime);
            yield return null;
        }
        if (onarrive != null)
        {
            onarrive();
        }
    }

    /// <summary>
    /// 击杀怪物时放慢时间，镜头拉近
    /// </summary>
    public void SetBeginMoveCamWhenKillMonster(bool isnear, float speed, float slowdowntimes, int state)
    {
        moveCamWhenKillMonster = state;
        StartCoroutine(SetMoveCamWhenKillMonster(isnear, speed, slowdowntimes));
    }

    IEnumerator SetMoveCamWhenKillMonster(bool isnear, float speed, float slowdowntimes)
    {
        Time.timeScale = slowdowntimes;
        float timer = 0;
        while (timer < m_killMoveTime)
        {
            timer += Time.unscaledDeltaTime;
            if (isnear)
            {
                m_killOffset = Vector3.MoveTowards(m_killOffset, -m_curOffset * 0.5f, speed * Time.unscaledDeltaTime);
            }
            yield return null;
        }
        m_killOffset = Vector3.zero;
        if (Time.timeScale == slowdowntimes)
        {
            Time.timeScale = 1;
        }
        moveCamWhenKillMonster = 0;
    }
}
