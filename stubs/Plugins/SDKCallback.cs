/*
 * Stand-in for the channel SDK's callback interface (SDKCallback), which the game implements to
 * answer the SDK, and its reward record (GRewardItem).
 */
using System.Collections.Generic;

public interface SDKCallback
{
    void OnGotServerData(string data, List<GRewardItem> items);
    void UseUIMode(int modeId);
    string GetUserData();
    void OnMailCountChanged(int count);
    int GetGameLevel(bool LMax);
    int GetMaxScore();
    void JumpPage(string data);
    void ShowTips(string tip);
}

public class GRewardItem
{
}
