/*
 * Mount subclass that delegates damage and recycling to BaseMount, while Active and ResetData do
 * nothing.
 */
using UnityEngine;

public class TigerMount : BaseMount
{
    public TigerMount()
    {
        
    }
    protected override void OnMountDamaged()
    {
        base.OnMountDamaged();
    }

    public override void Active()
    {
        
    }

    public override void RecycleSelf()
    {
        base.RecycleSelf();
    }

    public override void ResetData()
    {
        
    }

}
