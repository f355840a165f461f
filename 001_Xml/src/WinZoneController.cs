/*
 * When a Player-layer collider enters, reads the KillMonsterController on the same object. If its
 * isNearCamera is set, starts the follow camera's kill-monster move with that controller's speed
 * and slow-down settings.
 */
using UnityEngine;

public class WinZoneController : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer ("Player")) {
			KillMonsterController tempCon = GetComponent<KillMonsterController> ();
			if (tempCon.isNearCamera) {
                GameManager.instance.m_mainCameraFollow.SetBeginMoveCamWhenKillMonster(true, tempCon.nearCamSpeed, tempCon.slowDownTimes, 1);
			}
		}
	}
}
