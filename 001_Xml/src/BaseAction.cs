/*
 * One state of the player's state machine, standing for one ActionType. GameActorStateMachine
 * calls SetStateBegin when the state is entered, SetStateLast on every fixed frame in it and
 * SetStateEnd when it is left, like BiontBaseAction does for the enemies.
 */
using UnityEngine;

public class BaseAction
{
    protected GameActor m_actor;
    protected ActionType m_actionType;

    public BaseAction(GameActor actor, ActionType type)
    {
        m_actor = actor;
        m_actionType = type;
    }

    protected GameActorFlags m_flags
    {
        get { return m_actor.m_flags; }
    }

    protected GameActorPhysics m_physics
    {
        get { return m_actor.m_physics; }
    }

    protected GameActorAnimation m_animation
    {
        get { return m_actor.m_animation; }
    }

    public ActionType GetActionType()
    {
        return m_actionType;
    }

    public virtual void SetStateBegin()
    {
    }

    public virtual void SetStateLast()
    {
    }

    public virtual void SetStateEnd()
    {
    }

    protected void SetPlayMusic(MusicClipFight clip)
    {
        if (MusicMgr.instance != null)
        {
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)clip], MusicType.Sound, false);
        }
    }

    /// <summary>
    /// 在角色位置播放一个池中的特效
    /// </summary>
    protected void SetShowEffect(string path, float time)
    {
        GameObject effect = PoolManager.Instance.GetItemByAssetPath(path);
        effect.transform.position = m_actor.transform.position;
        EffectRecy recy = effect.GetComponent<EffectRecy>();
        if (recy != null)
        {
            recy.SetTime(time);
        }
    }

    protected void SetShowCurWeapon()
    {
        if (m_actor.equipmentController != null)
        {
            m_actor.equipmentController.SetShowAppropriateWeapon(m_actor.m_testWeaponID);
        }
    }
}
