/*
 * On a screen whose ratio is within 0.1 of 800/600, it copies specialTran's local position onto
 * this object once at start.
 */
using UnityEngine;

public class AdjustPosScreen : MonoBehaviour
{
    public Transform specialTran;
    void Start()
    {
        if (Mathf.Abs((UImgr.instance.screenWidth / UImgr.instance.screenHeigth) - (800f / 600f)) <= 0.1f)
        {
            transform.localPosition = specialTran.localPosition;
        }
    }
}
