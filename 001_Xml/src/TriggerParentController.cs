/*
 * One-shot trigger: a Player-layer entry activates targetItem, calls its SetTriggerEnter, then
 * deactivates this trigger. Activation comes first, so the item is already active when it is
 * notified.
 */
using UnityEngine;

public class TriggerParentController : MonoBehaviour
{
	public BaseSceneItem targetItem;
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			GameHelper.SetActiveSafely(targetItem.gameObject, true);
			targetItem.SetTriggerEnter();
			GameHelper.SetActiveSafely(this.gameObject, false);
		}
	}
}
