/*
 * When the player enters, shows a guide, but only on a non-endless level whose id equals the count
 * of item 4 minus one.
 */
using UnityEngine;

public class DialogTrigger : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (UImgr.instance.curLevelId == LItemManager.Instance.GetItem(4).Count - 1 && UImgr.instance.currentLevelType != LevelType.Endless)
            {
                // Level 25 shows guide 0 and level 26 guide 1. Levels up to 5 show guide id + 2,
                // so level 3 shows guide 5. Any other level shows nothing.
                if (UImgr.instance.curLevelId == 25)
                {
                    GuideMgr.Instance.ShowGuideWithIndex(0);
                }
                else if (UImgr.instance.curLevelId == 26)
                {
                    GuideMgr.Instance.ShowGuideWithIndex(1);
                }
                else if (UImgr.instance.curLevelId <= 5)
                {
                    GuideMgr.Instance.ShowGuideWithIndex(UImgr.instance.curLevelId + 2);
                }
            }
        }
    }
}
