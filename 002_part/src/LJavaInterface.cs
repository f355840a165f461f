/*
 * Receives the Java payment side's messages. It sits on the GameObject named "LJavaInterface", which
 * the Java side messages (UnitySendMessage) with handleResult(code); self is set in Awake, before
 * LPayment.Start subscribes. The result code (LPaymentResultCode) is raised with the charge id and
 * price when they are known, else -1. The messages are not public: only the Java side (and the SDK's own
 * editor path) delivers them.
 */
using System;
using UnityEngine;

public class LJavaInterface : MonoBehaviour
{
    public static LJavaInterface self;

    public event Action<int, int, int> OnPayResultHandle;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// 支付结果回调
    /// </summary>
    internal void handleResult(string code)
    {
        SetRaiseResult(int.Parse(code), -1, -1);
    }

    internal void testSuccess(int chargeId)
    {
        SetRaiseResult(LPaymentResultCode.PAYMENT_SUCCESS, chargeId, -1);
    }

    private void SetRaiseResult(int resultCode, int chargeId, int price)
    {
        if (OnPayResultHandle != null)
        {
            OnPayResultHandle(resultCode, chargeId, price);
        }
    }
}
