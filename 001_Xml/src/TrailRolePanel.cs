/*
 * Shows the trial character panel and pauses the game with timeScale 0 each time it is enabled,
 * restoring 1 when SetExitSelf closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrailRolePanel : UIPanelBase
{
    public static TrailRolePanel instance;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        if (Time.timeScale != 0)
        {
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// 开启
    /// </summary>
    public static void SetOpenSelf()
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.trailRolePanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void SetExitSelf()
    {
        // Hides first, then restores normal time only if it is not already 1.
        GameHelper.SetActiveSafely(gameObject, false);

        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
        }
    }
}
