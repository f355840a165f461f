/*
 * The mount at the root of Mount/Mount{id}. While it is equipped it carries the hero model and
 * takes the player's damage with its own HP (data/Mount, by the mount's grade); the HP goes to
 * m_hpCallBack (the HUD's mount bar). When the HP runs out the mount is marked for removal.
 */
using UnityEngine;

public class BaseMount : GameUnilt
{
    public MountType mType;
    /// <summary>
    /// Animator的MountI
    /// </summary>
    public int m_mountAnimID;
    public Callback_Void_FF m_hpCallBack;

    private GameActor m_actor;
    private float m_hp;
    private float m_maxHp;

    public GameActor Actor
    {
        get { return m_actor; }
        set { m_actor = value; }
    }

    public void AddHPToMax()
    {
        int mountid = m_actor.m_flags.m_mountID;
        m_maxHp = MountDataMgr.instance.GetMountData(mountid).maxHp[MountDataMgr.instance.GetMountCurGrade(mountid) - 1];
        m_hp = m_maxHp;
        OnHpChange();
    }

    public void MountDamage(float damage)
    {
        m_hp -= damage;
        if (m_hp <= 0f)
        {
            m_hp = 0f;
            m_actor.m_flags.mountInvalid = true;
            m_actor.m_flags.m_isMountDestroy = true;
        }
        OnMountDamaged();
        OnHpChange();
    }

    /// <summary>
    /// 骑上：角色模型挂到坐骑上
    /// </summary>
    public void EquipMount()
    {
        m_actor.m_playerModelTran.SetParent(transform);
    }

    /// <summary>
    /// 卸下：角色模型回到角色上，坐骑销毁
    /// </summary>
    public void UnEquipMount()
    {
        m_actor.m_playerModelTran.SetParent(m_actor.transform);
        m_actor.m_playerModelTran.localPosition = Vector3.zero;
        m_actor.m_playerModelTran.localEulerAngles = Vector3.zero;
        Destroy(gameObject);
    }

    protected virtual void OnMountDamaged()
    {
    }

    public virtual void OnHpChange()
    {
        if (m_hpCallBack != null)
        {
            m_hpCallBack(m_hp, m_maxHp);
        }
    }
}
