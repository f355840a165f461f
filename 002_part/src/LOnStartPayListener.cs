/*
 * What the game may do around a charge (LPayment.SetPaymentListener): confirm or replace it before it
 * starts, show a gift confirmation to a special user, and offer the small gift after a cancel.
 */
using System;

public interface LOnStartPayListener
{
    bool OnStart(int chargeId, Action<bool, bool> callback);
    bool OnShowGift(int chargeId, string desc, string msg, Action<bool> callback);
    void ShowLittleChargeGift();
}
