/*
 * Mount subclass whose overrides and Start and Update methods are all empty, adding no behaviour.
 */
using UnityEngine;

public class TrialMount : BaseMount
{
    public TrialMount()
    {
        
    }
    
    void Start()
    {

	}

    void Update()
    {
        
    }

    public override void OnHpChange()
    {
    }

    public override void Active()
    {
    }

    public override void ResetData()
    {
    }
}
