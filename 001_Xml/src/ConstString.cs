/*
 * Fixed strings: the page ids sent with UImgr.SetSendPageLog, and the pieces of the purchase
 * question "是否花费…购买…？" shown in the confirmation dialogs.
 */
public static class ConstString
{
    #region 对话文本
    /// <summary>
    /// whetherSpend opens the purchase question and is followed by the price, then buy and the item
    /// text; the package strings carry the closing "？", so they end the sentence when the pieces
    /// are joined.
    /// </summary>
    public const string whetherSpend = "是否花费";
    public const string buy = "购买";
    public const string whetherBuyPackage1 = "礼包一？";
    public const string whetherBuyPackage2 = "礼包二？";
    public const string whetherBuyPackage3 = "礼包三？";
    public const string whetherBuyPackage4 = "礼包四？";
    /// <summary>
    /// These two are complete sentences on their own, not pieces to be joined with a price and an
    /// item.
    /// </summary>
    public const string whetherBackToMainCity = "是否返回主城？";
    public const string cannotOpenThisLevel = "请先通过前面的关卡！";
    #endregion

    #region 页面日志
    /// <summary>
    /// Page ids are sent as written, so renaming a value changes what the page log receives; a part
    /// after "_" names a gift or button inside the page named before it.
    /// </summary>
    public const string homePage = "homePage";
    public const string selectRolePanel = "selectRolePanel";
    public const string selectRolePanel_OneYuanGift = "selectRolePanel_OneYuanGift";
    public const string selectRolePanel_PackageGift = "selectRolePanel_PackageGift";
    public const string selectRolePanel_VipGift = "selectRolePanel_VipGift";
    public const string selectLevelPanel = "selectLevelPanel";
    public const string selectLevelPanel_OneYuanGift = "selectLevelPanel_OneYuanGift";
    public const string selectLevelPanel_PennyGift = "selectLevelPanel_PennyGift";
    public const string selectLevelPanel_VipGift = "selectLevelPanel_VipGift";
    /// <summary>
    /// Because these are const, each use copies the text in at build time rather than reading it
    /// from this class while running.
    /// </summary>
    public const string preGamePanel = "preGamePanel";
    public const string preGamePanel_petBtn = "preGamePanel_petBtn";
    public const string preGamePanel_WingBtn = "preGamePanel_WingBtn";
    public const string preGamePanel_MountBtn = "preGamePanel_MountBtn";
    public const string preGamePanel_VipGift = "preGamePanel_VipGift";
    public const string equipmentPanel = "equipmentPanel";
    public const string equipmentPanel_Pet = "equipmentPanel_Pet";
    public const string equipmentPanel_Wing = "equipmentPanel_Wing";
    public const string equipmentPanel_Mount = "equipmentPanel_Mount";
    public const string equipmentPanel_Weapon = "equipmentPanel_Weapon";
    public const string equipmentPanel_Package = "equipmentPanel_Package";
    public const string weaponPanel = "weaponPanel";
    public const string fightUIPanel = "fightUIPanel";
    public const string fightUIPanel_ChangeRole = "fightUIPanel_ChangeRole";
    public const string fightUIPanel_changeEquipment = "fightUIPanel_changeEquipment";
    public const string revivePanel = "revivePanel";
    public const string revivePanel_Strong = "revivePanel_Strong";
    #endregion
}
