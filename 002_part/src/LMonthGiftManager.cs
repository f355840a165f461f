/*
 * The monthly gift that LPayment may offer before a charge. The game shows the offer through
 * OnMonthGiftUIShowCallback; while it is null, or while MonthGiftType is 无, no offer is made. This
 * package sells no monthly gift (MonthGiftTypeEnum has no kind), so it has no charge point, is never
 * bought, and a purchase attempt reports that nothing was bought.
 */
using System;

/// <summary>
/// 包月礼包类型
/// </summary>
public enum MonthGiftTypeEnum
{
    无
}

/// <summary>
/// 包月礼包界面的参数
/// </summary>
public class MonthGiftCallbackParam
{
    public bool isGiftCharge;
    public int chargeId;
    public string title;
    public int pageId;
    public string param;
    public int monthPriceType;
    public MonthGiftTypeEnum giftType;
    public Action<bool> OnPlayerCallback;
}

public static class LMonthGiftManager
{
    public static Action<MonthGiftCallbackParam> OnMonthGiftUIShowCallback = null;
    public static MonthGiftTypeEnum MonthGiftType = MonthGiftTypeEnum.无;
    public static int MonthGiftPriceUse = 0;

    public static int GetMonthGiftChargeId(MonthGiftTypeEnum type)
    {
        return 0;
    }

    public static bool IsMonthGiftCharge(int chargeId)
    {
        return chargeId > 0 && chargeId == GetMonthGiftChargeId(MonthGiftType);
    }

    public static bool GetHasMonthGift()
    {
        return MonthGiftType != MonthGiftTypeEnum.无 && GetMonthGiftChargeId(MonthGiftType) > 0;
    }

    public static bool GetIsMonthGiftHasBuy()
    {
        return false;
    }

    public static void CallGameMonthUI(MonthGiftCallbackParam param)
    {
        if (OnMonthGiftUIShowCallback != null)
        {
            OnMonthGiftUIShowCallback(param);
        }
    }

    /// <summary>
    /// 购买包月礼包，回调（是否成功, 是否购买）
    /// </summary>
    public static void OnBuyMonthGiftButtonClick(Action<bool, bool> callback)
    {
        callback(false, false);
    }
}
