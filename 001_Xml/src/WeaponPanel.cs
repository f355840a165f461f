/*
 * Weapon upgrade panel: whenever it is enabled it shows the current player's weapon model and
 * either hides the one-key-full-level button (weapon already maxed) or shows it with its price.
 * SetOpenSelf creates or re-shows the panel and registers it with UImgr as the current panel and
 * ESC target. Buying runs SetOneKeyFullLevel, then SetOneKeyFullLevelAction, then
 * UImgr.SetOneKeyFullLevel, whose result comes back in OnQuickUpgradeResult.
 */
using UnityEngine;

/// <summary>
/// Weaponpanel.
/// 武器面板
/// </summary>
public class WeaponPanel : UIPanelBase
{
    public static WeaponPanel instance;
    public GameObject[] playerWeapons;
    public GameObject btnOneKeyFullLevel;
    public GameObject btnHasFullLevel;
    public UnityEngine.UI.Image oneKeyPriceImg;
    public UnityEngine.UI.Text oneKeyPriceText;
    public UnityEngine.UI.Image[] oneKeyPriceNumbers;
    public GameObject buyImgStrict;
    public GameObject buyImgLoose;
    private void Awake()
    {
        // The static instance is what SetOpenSelf checks to decide between creating the panel and
        // re-showing it.
        instance = this;
    }

    private void OnEnable()
    {
        // Runs on every enable, so button state and price are refreshed each time the panel is
        // shown.
        SetInitInfo();
    }

    /// <summary>
    /// Sets the init info.
    /// 设置初始信息
    /// </summary>
    private void SetInitInfo()
    {
        if (WeaponDataMgr.instance.GetWeaponIsFullLevel(PlayerDataMgr.instance.curPlayerId))
        {
            GameHelper.SetActiveSafely(btnOneKeyFullLevel, false);
        }
        else
        {
            ShowBtUI.instance.SetJudgeIsLooseUI(ShowBtUI.instance.isLooseUI, buyImgStrict, buyImgLoose);
            GameHelper.SetActiveSafely(btnOneKeyFullLevel, true);
            SetInitPrice();
        }
        // Only the entry whose index equals curPlayerId stays active; e.g. id 2 shows
        // playerWeapons[2], and an id outside the array hides them all.
        for (int i = 0; i < playerWeapons.Length; i++)
        {
            if (i == PlayerDataMgr.instance.curPlayerId)
            {
                GameHelper.SetActiveSafely(playerWeapons[i], true);
            }
            else
            {
                GameHelper.SetActiveSafely(playerWeapons[i], false);
            }
        }
    }

    /// <summary>
    /// Sets the init price.
    /// 设置初始价格
    /// </summary>
    private void SetInitPrice()
    {
        // Price is looked up for the current weapon's item at WeaponDataMgr.maxGrade with the
        // one-key-full-level pay reason.
        UImgr.instance.SetShowThingPrice(oneKeyPriceImg, oneKeyPriceText, LPaymentConfigManager.GetPayConfigItem(WeaponDataMgr.instance.GetCurWeaponData().itemId, WeaponDataMgr.maxGrade, DealPayReason.一键满级, false), oneKeyPriceNumbers);
    }

    /// <summary>
    /// Sets the open self.
    /// 设置打开自己
    /// </summary>
	public static void SetOpenSelf()
    {
        if (instance == null)
        {
            // After this call the new panel's Awake must have set instance, since the lines after
            // the if read instance.gameObject; z is then forced to -800.
            GameObject panelObj = UImgr.SetOpenSelf(UImgr.instance.uipanels.weaponPanel);
            panelObj.transform.localPosition = new Vector3(panelObj.transform.localPosition.x, panelObj.transform.localPosition.y, -800);
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        //设置当前ESC
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
    }

    /// <summary>
    /// Sets the exit self.
    /// 设置退出自己
    /// </summary>
    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(this.gameObject, false);
    }
    /// <summary>
    /// Sets the back func.
    /// 设置返回功能
    /// </summary>
    public void SetBackFunc()
    {
        UImgr.instance.SetExecuteEscAction();
    }

    /// <summary>
    /// Sets the one key full level.
    /// 设置一键满级
    /// </summary>
    public void SetOneKeyFullLevel()
    {
        if (UImgr.instance.isSpecialUser)
        {
            // Special users go through an extra purchase step that is given
            // SetOneKeyFullLevelAction as its callback; everyone else goes straight to it.
            UImgr.instance.SetSpecialBuyThing(WeaponDataMgr.instance.GetCurWeaponData().itemId, WeaponDataMgr.maxGrade, SpecialBillintType.WeaponAwake, SetOneKeyFullLevelAction);
        }
        else
        {
            SetOneKeyFullLevelAction();
        }
    }

    /// <summary>
    /// Sets the one key full level action.
    /// 设置一键满级操作
    /// </summary>
    private void SetOneKeyFullLevelAction()
    {
        UImgr.instance.SetOneKeyFullLevel(WeaponDataMgr.instance.GetCurWeaponData().itemId, WeaponDataMgr.maxGrade, OnQuickUpgradeResult);
    }
    /// <summary>
    /// Ons the quick upgrade result.
    /// 设置快速升级结果
    /// </summary>
    /// <param name="result">Result.</param>
    public void OnQuickUpgradeResult(PayResult result, int param1, int payType)
    {
        // Only a successful payment hides the button and opens PowerUpPanel with the new total
        // power; any other code leaves the panel unchanged.
        if (result.code == PayResultCode.计费成功)
        {
            GameHelper.SetActiveSafely(btnOneKeyFullLevel, false);
            PowerUpPanel.SetOpenSelf(UImgr.instance.GetCurTotalPower());
        }
    }

}
