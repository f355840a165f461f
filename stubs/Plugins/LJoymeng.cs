/*
 * Stand-in for the channel SDK (LJoymeng). The user number is worked out from the device id; there
 * is no activity page (ShowActivityPage returns false) and no mailbox to open. A channel login
 * (LSDKManager's Login) succeeds for the device's user and is reported through OnChannelLoginListener.
 */
using System;
using UnityEngine;

public class LJoymeng
{
    private static LJoymeng _instance;
    public static LJoymeng Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LJoymeng();
            }
            return _instance;
        }
    }

    public static event Action<bool> OnChannelLoginListener;

    public string UID
    {
        get
        {
            uint uid = 0;
            foreach (char c in SystemInfo.deviceUniqueIdentifier)
            {
                uid = uid * 31 + c;
            }
            return (uid % 100000000).ToString();
        }
    }

    public bool ShowActivityPage(bool show)
    {
        return false;
    }

    public void ShowMailDialog(string type)
    {
        Debug.Log("ShowMailDialog:" + type);
    }

    internal static void SetLoginResult(bool success)
    {
        if (OnChannelLoginListener != null)
        {
            OnChannelLoginListener(success);
        }
    }
}
