/*
 * The payment layer's enums. PayResultCode holds both the raw codes the Java side sends (支付成功 = 1,
 * 支付失败 = 2 and 取消 = -9, as in LPaymentResultCode) and the codes that reach the callbacks.
 * DealPayReason is stored as field 0 (isBuy) of a pay-config entry, and LPayRewardType as the first
 * field of a reward, so their numbers are those of data/payConfig.
 */

/// <summary>
/// 支付结果码
/// </summary>
public enum PayResultCode
{
    取消 = -9,
    支付成功 = 1,
    支付失败 = 2,
    赠送 = 3,
    配置未找到 = 10,
    计费中 = 11,
    计费成功 = 12,
    计费失败 = 13
}

/// <summary>
/// 价格配置的类型：0表示升级, 1表示购买, 2表示一键满级
/// </summary>
public enum DealPayReason
{
    升级 = 0,
    购买 = 1,
    一键满级 = 2
}

/// <summary>
/// 计费日志的类型（必须大于0）
/// </summary>
public enum LPayReason
{
    购买 = 1,
    升级 = 2,
    一键满级 = 3
}

/// <summary>
/// 计费奖励类型
/// </summary>
public enum LPayRewardType
{
    空 = 0,
    保存键值 = 1,
    升级物品 = 2,
    添加物品 = 3
}
