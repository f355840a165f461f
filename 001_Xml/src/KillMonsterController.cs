/*
 * On Start, if isShowMark is set, loads the mark prefab from markPath through Resources and places
 * a pooled copy above this monster.
 */
using UnityEngine;

public class KillMonsterController : MonoBehaviour
{
    public bool isNearCamera = true;

    public bool isShowMark = true;

    public float slowDownTimes = 0.2f;

    public float nearCamSpeed = 2;

    public string markPath = "Road/Utils/MonsterMark";

    private Vector3 largeMonsterOffset = new Vector3(0,2.5f,0);
    private Vector3 smallMonsterOffset = new Vector3(0, 1.6f, 0);

    void Start()
    {
        if (isShowMark)
        {
            Object markPrefab = Resources.Load(markPath);
            Vector3 tempOffset;
            // Objects carrying RobotShield or LongRobotController get the taller 2.5 offset; all
            // others get 1.6.
            if (GetComponent<RobotShield>() != null || GetComponent<LongRobotController>() != null)
            {
                tempOffset = largeMonsterOffset;
            }
            else
            {
                tempOffset = smallMonsterOffset;
            }

            // The mark is handed this transform and a position offset upward from the monster's
            // current position.
            UIObjectPool.instance.GetObjectByName((GameObject)markPrefab,transform,true,false,transform.position + tempOffset,true);
        }
    }
}
