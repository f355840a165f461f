/*
 * Integer payment result codes. The editor test paths send PAYMENT_SUCCESS or
 * PAYMENT_OPERATORE_CANCEL as a string to LJavaInterface.self.handleResult.
 */
using UnityEngine;

/// <summary>
/// 支付结果
/// </summary>
public class LPaymentResultCode
{
    /// <summary>
    /// 支付成功
    /// </summary>
    public const int PAYMENT_SUCCESS = 1;
    /// <summary>
    /// 支付失败
    /// </summary>
    public const int PAYMENT_FAILED = 2;
    /// <summary>
    /// 无结果不处理
    /// </summary>
    public const int PAYMENT_NORESULT = -1;
    /// <summary>
    /// 取消订单
    /// </summary>
    public const int PAYMENT_CANCEL = -9;

    public const int PAYMENT_OPERATORE_CANCEL = 4;//移动取消
}
