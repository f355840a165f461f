/*
 * Shows the current character's portrait and a health bar with a "current/max" label. Other code
 * pushes values through SetPlayerImg and SetShowRoleInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleInfoPanelMgr : UIPanelBase
{

    public static RoleInfoPanelMgr instance;
    public Image roleHpSchduleImg;
    public Image curPlayerImg;
    public Text curRoleHp;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    public static void SetOpenSelf()
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.roleInfoPanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
    }

    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(instance.gameObject);
    }

    public void SetPlayerImg(int playerid)
    {
        GameHelper.SetSprite(curPlayerImg , PlayerDataMgr.instance.GetPlayerSprite(playerid));
    }

    public void SetShowRoleInfo(int playerid , int curhp , int maxhp)
    {
        // The fill is the health fraction: 30 of 120 gives 0.25 and the label "30/120". With a
        // maxhp of 0, the float division gives infinity, or NaN when curhp is also 0.
        roleHpSchduleImg.fillAmount = (float)curhp / maxhp;
        curRoleHp.text = curhp.ToString() + "/" + maxhp.ToString();
    }
}
