/*
 * When a Player-tagged collider enters, notifies GameManager of the award door and then
 * deactivates itself, so it fires once per activation.
 */
using UnityEngine;

public class TransportDoor_AwardController : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player")) {
			GameManager.instance.SetTriggerTransportDoor_Award ();
			GameHelper.SetActiveSafely (this.gameObject, false);
		}
	}
}
