/*
 * Guides the player toward a trial role. On Start it enables the loose or strict trigger variant,
 * depending on ShowBtUI's isLooseUI. When a Player-layer collider enters, it hands targetTran's
 * position to GameManager, and in loose mode it also shows the package entry in the fight UI.
 */
using UnityEngine;

public class TrialRoleTrigger : MonoBehaviour {
	public Transform targetTran;
	public GameObject trailRoleTrigger_Strict;
	public GameObject trailRoleTirgger_Loose;

	void Start () {
		if (ShowBtUI.instance.isLooseUI) {
			trailRoleTirgger_Loose.SetActiveSafely(true);
			trailRoleTrigger_Strict.SetActiveSafely(false);
		}
		else {
			trailRoleTirgger_Loose.SetActiveSafely(false);
			trailRoleTrigger_Strict.SetActiveSafely(true);
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.layer == LayerMask.NameToLayer ("Player")) {
			GameManager.instance.SetGuideTrialRoleInfo(targetTran.position);
			if (ShowBtUI.instance.isLooseUI) {
				FightUIPanelMgr.instance.SetShowEnterPackageTran ();
			}
		}
	}
}
