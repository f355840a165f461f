/*
 * Base of the scene obstacles that a TriggerParentController switches on: it activates the item
 * and then calls SetTriggerEnter, which subclasses override to start moving.
 */
using UnityEngine;

public class BaseSceneItem : MonoBehaviour
{
    public virtual void SetTriggerEnter()
    {

    }
}
