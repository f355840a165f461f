/*
 * The SDK layer's log: debug lines and error lines go to the Unity log.
 */
using UnityEngine;

public static class LLog
{
    public static void d(string msg)
    {
        Debug.Log(msg);
    }

    public static void e(string msg)
    {
        Debug.LogError(msg);
    }
}
