/*
 * Stand-in for the channel SDK manager (LSDKManager): sdkInstance logs the device's user in (the
 * result goes through LJoymeng.OnChannelLoginListener) and exits the game with Application.Quit.
 */
using UnityEngine;

public class LSDKManager
{
    private static LSDKManager _instance;
    public static LSDKManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LSDKManager();
            }
            return _instance;
        }
    }

    public LChannelSDK sdkInstance = new LChannelSDK();
}

public class LChannelSDK
{
    public void Login()
    {
        LJoymeng.SetLoginResult(true);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
