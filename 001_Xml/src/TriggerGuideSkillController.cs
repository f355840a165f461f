/*
 * Shows the fight UI skill button when any collider on the Player layer enters, and does nothing
 * if the panel manager does not exist.
 */
using UnityEngine;

public class TriggerGuideSkillController : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (FightUIPanelMgr.instance != null)
            {
                FightUIPanelMgr.instance.SetShowSkillBtn();
            }
        }
    }
}
