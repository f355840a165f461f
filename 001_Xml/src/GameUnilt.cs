/*
 * Base for track objects the player can touch. HitByPlayer forwards to the overridable
 * OnHitByActor, where subclasses react. The RecycleAble hooks are left empty here.
 */
using UnityEngine;

public class GameUnilt : RecycleAble
{

    public virtual void SetAsChild(Transform target)
    {
        //角色附着到自己身上
        target.SetParent(transform);
    }

    public virtual void DetachChild(Transform target)
    {
        target.SetParent(null);
    }


    public void HitByPlayer(GameActor actor, Collider other)
    {
        OnHitByActor(actor, other);
    }


    protected virtual  void OnHitByActor(GameActor actor,Collider other)
    {

    }


    /// <summary>
    /// 激活接口
    /// </summary>
    public override  void Active()
    {
    }

    public override void RecycleSelf()
    {
    }

    public override void ResetData()
    {
    }


}
