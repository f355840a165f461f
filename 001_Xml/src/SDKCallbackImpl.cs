/*
 * Answers the SDK's callbacks with fixed values and log lines rather than game data: notifications
 * are written with Debug.LogError, and queries return a constant user data string, level 0 and a
 * maximum score of 111.
 */
using System.Collections.Generic;
using UnityEngine;

public class SDKCallbackImpl : SDKCallback
{
    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        Debug.LogError("OnGotServerData:" + data);
    }

    public void UseUIMode(int modeId)
    {
        Debug.LogError("UseUIMode:" + modeId);
    }

    public string GetUserData()
    {
        string clothstr = "100_1_5,101_1_3,102_1_1,103_0_0,104_0_0";

        return clothstr;
    }

    public void OnMailCountChanged(int count)
    {
        Debug.LogError("onMailCountChanged:" + count);
    }

    /// <summary>
    /// Returns 0 for either value of LMax.
    /// </summary>
    public int GetGameLevel(bool LMax)
    {
        return 0;
    }

    public int GetMaxScore()
    {
        return 111;
    }

    public void JumpPage(string data)
    {
        Debug.LogError("JumpPage(有需求的时候才需要实现该接口):" + data);
    }

    public void ShowTips(string tip)
    {
        Debug.LogError("ShowTips:" + tip);
    }
}
