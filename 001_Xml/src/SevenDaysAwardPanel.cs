/*
 * Grants the award set for the player's current login day from per-day lists set in the inspector,
 * indexed by UImgr.dayIndex, then advances and saves the day progress.
 */
using UnityEngine;

[System.Serializable]
public class DailyAward
{
    public Award[] awards;
}

[System.Serializable]
public class Award
{
    public int itemId;
    public int count;
    /// <summary>
    /// Level that UpgradeItemTo raises the item to after it is added.
    /// </summary>
    public int level;
}

public class SevenDaysAwardPanel : UIPanelBase
{
    public static SevenDaysAwardPanel instance;
    public DailyAward[] sevenDayAwards;

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf()
    {
        if (instance == null)
        {
            // Relies on this call leaving instance set, since instance is used right after.
            UImgr.SetOpenSelf(UImgr.instance.uipanels.sevenDayAwardPanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
    }

    private void SetExitSelf()
    {
        GameHelper.SetActiveSafely(gameObject, false);
    }
    public void SetBackFunc()
    {
        UImgr.instance.SetExecuteEscAction();
    }

    public void SetGetAward()
    {
        // The claim flag is cleared before anything is granted.
        UImgr.instance.canGetAward = false;
        // Each award for the day is shown, added, and then upgraded to its level; dayIndex must be
        // below sevenDayAwards.Length.
        for (int i = 0; i < sevenDayAwards[UImgr.instance.dayIndex].awards.Length; i++)
        {
            GainThingPanel.SetOpenSelf(sevenDayAwards[UImgr.instance.dayIndex].awards[i].itemId, sevenDayAwards[UImgr.instance.dayIndex].awards[i].count, false);
            LItemManager.Instance.AddItem(sevenDayAwards[UImgr.instance.dayIndex].awards[i].itemId, sevenDayAwards[UImgr.instance.dayIndex].awards[i].count);
            LItemManager.Instance.UpgradeItemTo(sevenDayAwards[UImgr.instance.dayIndex].awards[i].itemId, sevenDayAwards[UImgr.instance.dayIndex].awards[i].level);
        }
        UImgr.instance.dayIndex++;
        LPlayerUtils.Save("dayIndex", UImgr.instance.dayIndex);
        // Ticks divided by 864000000000, the number of ticks in one day, gives whole local days
        // since DateTime.MinValue; both this value and the new day index are saved.
        UImgr.instance.oldDayCount = (int)(System.DateTime.Now.Ticks / 864000000000);
        LPlayerUtils.Save("oldDayCount", UImgr.instance.oldDayCount);
        LoginPanelMgr.instance.SetAdjustSevenDayBtn();
    }
}
