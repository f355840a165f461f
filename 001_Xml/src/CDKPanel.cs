/*
 * Redeems a code typed by the player. SetDoneFunc sends it to LAldenia's GetCDKeyData, and the
 * callback SetCDKFunc parses the JSON reply. On status 1, SetCDKFunc hands each reward entry to
 * SetConvertThing, which grants items, upgrades or level unlocks through LItemManager and UImgr
 * and returns a line of text. The joined lines are shown as one message, and the panel then closes
 * through its escape action. The static instance is set in Awake, and SetOpenSelf relies on it to
 * choose between creating the panel and showing it again.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;

public class CDKPanel : UIPanelBase
{
    /// <summary>
    /// Set in Awake, so it stays null until the panel object has been created for the first time.
    /// </summary>
    public static CDKPanel instance;

    public Text cdkInputField;

    void Awake()
    {
        instance = this;
    }
    public static void SetOpenSelf()
    {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.cdkPanel);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        // Both branches then register the panel as current and push SetExitSelf as its escape
        // action, so SetBackFunc later closes it through UImgr.
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
    } 
    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(gameObject, false);
    }

    public void SetBackFunc()
    {
        // Runs the escape action registered in SetOpenSelf, which deactivates this panel.
        UImgr.instance.SetExecuteEscAction();
    }

    public void SetDoneFunc()
    {
        string cdk = cdkInputField.text;

        // Only an exactly empty string is rejected here, so whitespace-only input is still sent
        // on.
        if (cdk == string.Empty)
        {
            MessageController.SetShowMessage("请输入兑换码！", Color.red, "middle");
        }
        else
        {
            // The reply comes back through SetCDKFunc with a success flag and the raw response
            // text.
            LAldenia.Instance.GetCDKeyData(cdk, SetCDKFunc);
        }
    }

    public void SetCDKFunc(bool success, string data)
    {
        Debug.Log("data" + data);
        // A failed request and a status other than 1 both show the same failure message, and
        // neither closes the panel, so the player can retry.
        if (success)
        {
            StringBuilder stringBuilder = new StringBuilder();
            JsonData jsonData = JsonMapper.ToObject(data);
            // The reply is read as an object holding a numeric status and, on success, a data
            // array of strings.
            int status = (int)jsonData["status"];
            if (status == 1)
            {
                JsonData cdkDataArr = jsonData["data"];
                for (int i = 0; i < cdkDataArr.Count; i++)
                {
                    string thingStr = cdkDataArr[i].ToString();
                    // Each entry has the form type_id_count. For example, "1_902_1" splits into
                    // type 1, item 902 and count 1, and becomes SetConvertThing(1, 902, 1).
                    // Entries whose type is neither 1 nor 3 are skipped and add no text.
                    string[] arr = thingStr.Split('_');
                    if (arr[0] == "1")
                    {
                        stringBuilder.AppendFormat("{0}", SetConvertThing(1, int.Parse(arr[1]), int.Parse(arr[2])));
                    }
                    else if (arr[0] == "3")
                    {
                        stringBuilder.AppendFormat("{0}", SetConvertThing(3, int.Parse(arr[1]), int.Parse(arr[2])));
                    }
                }
                // Rewards were already applied inside SetConvertThing while this text was built,
                // so the message only reports them before the panel closes.
                MessageController.SetShowMessage(stringBuilder.ToString(), Color.red, "middle");
                SetBackFunc();
            }
            else
            {
                MessageController.SetShowMessage("兑换失败！", Color.red, "middle");
            }
        }
        else
        {
            MessageController.SetShowMessage("兑换失败！", Color.red, "middle");
        }
    }

    /// <summary>
    /// Applies one reward and returns its description, which starts with the greeting prefix.
    /// cdktype 1 grants or upgrades items, and cdktype 3 changes level progress. Any other cdktype
    /// returns only the prefix.
    /// </summary>
    string SetConvertThing(int cdktype,int itemid, int count)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendFormat("{0}", "恭喜获得 ");
        //兑换物体
        if (cdktype == 1)
        {
            //至尊VIP
            if (itemid == 505)
            {
                // Besides adding items, this branch sets both VIP flags on UImgr.
                UImgr.instance.isVip = true;
                UImgr.instance.isBuyVip = true;
                // Items 1002, 1003 and 1004 are added only when none are held, so redeeming again
                // does not give duplicates.
                if (LItemManager.Instance.GetItem(1002).Count == 0)
                {
                    LItemManager.Instance.AddItem(1002, 1);
                }

                if (LItemManager.Instance.GetItem(1003).Count == 0)
                {
                    LItemManager.Instance.AddItem(1003, 1);
                }

                if (LItemManager.Instance.GetItem(1004).Count == 0)
                {
                    LItemManager.Instance.AddItem(1004, 1);
                }
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(itemid).name, "x", count.ToString(), "\n");
            }
            //坐骑、宠物和翅膀
            else if (itemid == 501 || itemid == 502 || itemid == 503 || itemid == 504)
            {
                // Finds the first package row whose itemId matches and grants one each of its
                // mount, pet and wing. If no row matches, nothing is granted, but the text is
                // still appended.
                for (int i = 0; i < PackageDataMgr.instance.allPackageProperties.Count; i++)
                {
                    if (PackageDataMgr.instance.allPackageProperties[i].itemId == itemid)
                    {
                        LItemManager.Instance.AddItem(PackageDataMgr.instance.allPackageProperties[i].mountId, 1);
                        LItemManager.Instance.AddItem(PackageDataMgr.instance.allPackageProperties[i].petId, 1);
                        LItemManager.Instance.AddItem(PackageDataMgr.instance.allPackageProperties[i].wingId, 1);
                        break;
                    }
                }
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(itemid).name, "x", count.ToString(), "\n");
            }
            //兑换礼包   
            else if (itemid == 506)
            {
                // Adds fixed amounts of items 2, 1 and 705 whatever count is; count only appears
                // in the text.
                LItemManager.Instance.AddItem(2, 8000);
                LItemManager.Instance.AddItem(1, 80);
                LItemManager.Instance.AddItem(705, 20);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(itemid).name, "x", count.ToString(), "\n");
            }
            else if (itemid == 508)
            {
                LItemManager.Instance.AddItem(2, 888);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(itemid).name, "x", count.ToString(), "\n");
            }
            //兑换金币合集
            else if (itemid == 901)
            {
                // Items 901 to 906 add fixed amounts of item 1 or item 2 and ignore count. The
                // text names item 1 or 2 rather than itemid.
                LItemManager.Instance.AddItem(1, 500);
                stringBuilder.AppendFormat("{0}{1}{2}", LItemManager.Instance.GetItem(1).name, "x500", "\n");
            }
            else if (itemid == 902)
            {
                LItemManager.Instance.AddItem(1, 1100);
                stringBuilder.AppendFormat("{0}{1}{2}", LItemManager.Instance.GetItem(1).name, "x1100", "\n");
            }
            else if (itemid == 903)
            {
                LItemManager.Instance.AddItem(1, 2400);
                stringBuilder.AppendFormat("{0}{1}{2}", LItemManager.Instance.GetItem(1).name, "x2400", "\n");
            }
            else if (itemid == 904)
            {
                LItemManager.Instance.AddItem(1, 4000);
                stringBuilder.AppendFormat("{0}{1}{2}", LItemManager.Instance.GetItem(1).name, "x4000", "\n");
            }
            else if (itemid == 905)
            {
                LItemManager.Instance.AddItem(2, 25000);
                stringBuilder.AppendFormat("{0}{1}{2}", LItemManager.Instance.GetItem(2).name, "x25000", "\n");
            }
            else if (itemid == 906)
            {
                LItemManager.Instance.AddItem(2, 60000);
                stringBuilder.AppendFormat("{0}{1}{2}", LItemManager.Instance.GetItem(2).name, "x60000", "\n");
            }
            //超级觉醒单独判断
            else if (itemid == 907)
            {
                // Items 907 to 910 set items 1001 to 1004 to PlayerDataMgr.maxGrade, both in
                // LItemManager and in UImgr's level record, so the two stay in step.
                LItemManager.Instance.UpgradeItem(1001, PlayerDataMgr.maxGrade);
                UImgr.instance.SetThingCurLevel(1001, PlayerDataMgr.maxGrade);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(1001).name, "超级觉醒x",count.ToString(), "\n");
            }
            else if (itemid == 908)
            {
                LItemManager.Instance.UpgradeItem(1002, PlayerDataMgr.maxGrade);
                UImgr.instance.SetThingCurLevel(1002, PlayerDataMgr.maxGrade);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(1002).name, "超级觉醒x", count.ToString(), "\n");
            }
            else if (itemid == 909)
            {
                LItemManager.Instance.UpgradeItem(1003, PlayerDataMgr.maxGrade);
                UImgr.instance.SetThingCurLevel(1003, PlayerDataMgr.maxGrade);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(1003).name, "超级觉醒x", count.ToString(), "\n");
            }
            else if (itemid == 910)
            {
                LItemManager.Instance.UpgradeItem(1004, PlayerDataMgr.maxGrade);
                UImgr.instance.SetThingCurLevel(1004, PlayerDataMgr.maxGrade);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(1004).name, "超级觉醒x", count.ToString(), "\n");
            }
            //武器觉醒单独判断
            else if (itemid == 911)
            {
                // Items 911 to 914 do the same for items 401 to 404, using WeaponDataMgr.maxGrade
                // as the level.
                LItemManager.Instance.UpgradeItem(401, WeaponDataMgr.maxGrade);
                UImgr.instance.SetThingCurLevel(401, WeaponDataMgr.maxGrade);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(401).name, "武器觉醒x", count.ToString(), "\n");
            }
            else if (itemid == 912)
            {
                LItemManager.Instance.UpgradeItem(402, WeaponDataMgr.maxGrade);
                UImgr.instance.SetThingCurLevel(402, WeaponDataMgr.maxGrade);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(402).name, "武器觉醒x", count.ToString(), "\n");
            }
            else if (itemid == 913)
            {
                LItemManager.Instance.UpgradeItem(403, WeaponDataMgr.maxGrade);
                UImgr.instance.SetThingCurLevel(403, WeaponDataMgr.maxGrade);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(403).name, "武器觉醒x", count.ToString(), "\n");
            }
            else if (itemid == 914)
            {
                LItemManager.Instance.UpgradeItem(404, WeaponDataMgr.maxGrade);
                UImgr.instance.SetThingCurLevel(404, WeaponDataMgr.maxGrade);
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(404).name, "武器觉醒x", count.ToString(), "\n");
            }
            //金币钻石礼包
            else if (itemid == 915)
            {
                // Item 915 adds count of both item 1 and item 2; for example, count 500 adds 500
                // of each.
                LItemManager.Instance.AddItem(1, count);
                LItemManager.Instance.AddItem(2, count);
                stringBuilder.AppendFormat("{0}{1}{2}", LItemManager.Instance.GetItem(itemid).name, "金币：" + count.ToString() + " 钻石：" + count.ToString(), "\n");
            }
            else
            {
                // Any other item id grants nothing here, and only its name and count are reported.
                stringBuilder.AppendFormat("{0}{1}{2}{3}", LItemManager.Instance.GetItem(itemid).name, "x", count.ToString(), "\n");
            }
        }
        //解锁关卡
        else if (cdktype == 3)
        {
            //解锁全部关卡
            if (itemid == -1)
            {
                // Tops item 4 up to exactly 26. With 10 held it adds 16, and with 26 held it adds
                // nothing.
                int num = LItemManager.Instance.GetItem(4).Count;
                if (num != 26)
                {
                    LItemManager.Instance.AddItem(4, 26 - num);
                }
                // Besides the item count, this sets the unlock-all flag and ends the guide.
                UImgr.instance.unlockAllLevel = true;
                UImgr.instance._isNeedGuide = false;
                UImgr.instance.guideIndex = GuideIndex.None;
                stringBuilder.AppendFormat("{0}{1}{2}", "解锁全部关卡x", count.ToString(), "\n");
            }
            else if (itemid == 1)
            {
                int num = LItemManager.Instance.GetItem(4).Count;
                //最多解锁26关
                if (count > 26)
                {
                    // A count above 26 is capped first, so a code carrying 40 behaves the same as
                    // one carrying 26.
                    count = 26;
                }
                // While the guide is still active, the held amount is moved to count outright:
                // with 3 held and count 10, 7 are added. Otherwise it only grows when count is
                // larger than what is held, so a smaller code leaves progress unchanged.
                if (UImgr.instance.guideIndex != GuideIndex.None)//是新手首次玩
                {
                    LItemManager.Instance.AddItem(4, count - num);
                }
                else if (num < count)//是老玩家验证关卡大于当前玩家的关卡
                {
                    LItemManager.Instance.AddItem(4, count - num);
                }

                // Both paths clear the guide state, so redeeming a level code also ends the guide.
                UImgr.instance._isNeedGuide = false;
                UImgr.instance.guideIndex = GuideIndex.None;
                stringBuilder.AppendFormat("{0}{1}{2}", "解锁关卡数x", count.ToString(), "\n");
            }
            else
            {
                // Replacing the whole current text drops the greeting prefix, so only this one
                // line is returned for an unknown level id.
                stringBuilder.Replace(stringBuilder.ToString(), "无法解锁指定关卡\n");
            }
        }
        return stringBuilder.ToString();
    }
}
