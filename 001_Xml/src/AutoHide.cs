/*
 * Deactivates the object delayHideTime seconds of scaled game time after each enable.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
    private float curTime;
    public float delayHideTime = 2.0f;

    void OnEnable()
    {
        // Restamped on every enable, so a reused object starts a full countdown again.
        curTime = Time.time;
    }

    private void Update()
    {
        if (Time.time >= curTime + delayHideTime)
        {
            GameHelper.SetActiveSafely(gameObject, false);
        }
    }

    private void Reset()
    {
        curTime = Time.time;
    }
}
