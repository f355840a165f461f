/*
 * The result that the payment layer hands to a purchase callback: the code and a readable message.
 */

/// <summary>
/// 支付结果
/// </summary>
public class PayResult
{
    public PayResultCode code;
    public string message;
}
