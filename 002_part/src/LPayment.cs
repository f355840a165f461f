/*
 * Turns purchase, upgrade and one-click upgrade requests into charges. LPaymentConfigManager finds
 * a price entry, optional confirmation, month-gift, gift or listener steps may run, and the
 * request then reaches LPaymentSDK.startPayment. Only one charge runs at a time: StartBuyCharge
 * and StartLargePayment set isPaying and keep the caller's callback, price entry and LogData in
 * fields. OnPayHandleResult, reached from the Java bridge event or from the cancel and gift paths,
 * clears isPaying, adds to the spending totals on success and reports back.
 * LPaymentConfigManager.Initialize, run from the LAldenia.OnInit hook that Awake sets, loads an
 * XML price table from Resources. It indexes charge points by cId before items, because each
 * LPayConfigItem.Init reads charge prices while splitting its content into sorted LPayItem
 * entries.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using LMiniJSON;
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 用于处理业务逻辑层的支付功能。
/// </summary>
[RequireComponent(typeof(LPaymentSDK))]
public class LPayment : MonoBehaviour
{
    private static LPayment _instance;
    /// <summary>
    /// Returns the instance cached by Awake, or searches the scene on first access if Awake has not
    /// run yet; the result stays null when no LPayment exists.
    /// </summary>
    public static LPayment Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LPayment>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Filled in Awake from the same GameObject, which RequireComponent guarantees;
    /// OnPayHandleResult reads the id of the charge in flight from its curChargeId.
    /// </summary>
    public LPaymentSDK paySDK;
    
    /// <summary>
    /// Set when StartBuyCharge or StartLargePayment accepts a charge and cleared in
    /// OnPayHandleResult; while it is true, both methods reject new charges with 计费中.
    /// </summary>
    private bool isPaying = false;
    /// <summary>
    /// Callback of the charge in flight; OnPayHandleResult calls it, not the callback passed to
    /// later rejected calls.
    /// </summary>
    private System.Action<PayResult, int, int> mPayCallback = null;
    /// <summary>
    /// Price entry whose GiveReward runs on a successful payment; StartLargePayment sets it to
    /// null, so large payments grant no rewards here.
    /// </summary>
    private LPayItem mCurPayItem = null;
    /// <summary>
    /// LogData of the charge in flight, handed to OnPayEvent subscribers along with the result.
    /// </summary>
    internal LogData mCurLogData = null;
    /// <summary>
    /// Invoked only when a caller callback is also stored, because OnPayHandleResult raises it
    /// inside the mPayCallback null check.
    /// </summary>
    private Action<bool, int, float, LogData> onPayEvent;
    /// <summary>
    /// When null, StartBuyCharge skips the gift confirmation and OnStart hook and goes straight to
    /// the SDK.
    /// </summary>
    private LOnStartPayListener mPayListener = null;

    /// <summary>
    /// 设置支付监听
    /// </summary>
    /// <param name="listener"></param>
    public void SetPaymentListener(LOnStartPayListener listener)
    {
        mPayListener = listener;
    }

    /// <summary>
    /// Subscribers receive the success flag, the charge id, the RMB price (-1 if the charge lookup
    /// failed) and the LogData of the charge.
    /// </summary>
    public event Action<bool, int, float, LogData> OnPayEvent
    {
        add { onPayEvent += value; }
        remove { onPayEvent -= value; }
    }

    void Awake()
    {
        // Assigning the instance here overrides the lazy scene search in Instance.
        _instance = this;

        this.paySDK = GetComponent<LPaymentSDK>();
        // Config tables and SDK setup wait for LAldenia.OnInit; until it fires, GetPayConfigItem
        // and GetCharge find nothing. The tables load before initPaymentSDK is called.
        LAldenia.OnInit += () =>
        {
            LPaymentConfigManager.Initialize();
            paySDK.initPaymentSDK();
        };
    }

    void Start()
    {
        // Routes platform payment results into OnPayHandleResult, the same path that the cancel
        // and gift branches use.
        LJavaInterface.self.OnPayResultHandle += OnPayHandleResult;
    }
    /// <summary>
    /// 获取玩家总消费金额
    /// </summary>
    public float TotalPay
    {
        get
        {
            // Cumulative spending, default 0. The setter is internal, and in this code only
            // OnPayHandleResult adds to it.
            return LPlayerUtils.GetFloat("L_Pay_TotalPay", 0);
        }

        internal set
        {
            LPlayerUtils.Save("L_Pay_TotalPay", value);
        }
    }

    /// <summary>
    /// 获取玩家当日消费
    /// </summary>
    public float TodayPay
    {
        get
        {
            DateTime now = DateTime.Now;
            // The key uses the local date without zero padding, so each calendar day gets its own
            // key and the getter returns 0 on a new day until something is saved.
            string nowKey = now.Year + "_" + now.Month + "_" + now.Day;
            return LPlayerUtils.GetFloat("L_Pay_TodayPay_" + nowKey, 0);
        }

        internal set
        {
            DateTime now = DateTime.Now;
            string nowKey = now.Year + "_" + now.Month + "_" + now.Day;
            LPlayerUtils.Save("L_Pay_TodayPay_" + nowKey, value);
        }
    }

    /// <summary>
    /// 当前是否可以支付（没有正在进行的支付）
    /// </summary>
    public bool IsCanPay
    {
        get
        {
            return !isPaying;
        }
    }

    #region 开始计费
    /// <summary>
    /// 购买一个物品
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="count"></param>
    /// <param name="callback"></param>
    /// <param name="logData"></param>
    public void StartBuyItem(int itemId, int count, System.Action<PayResult, int, int> callback, LogData logData,bool needCheckConfirm , bool checkMonth = true)
    {
        // Only this entry lets the caller choose both confirmation and the month-gift check; the
        // upgrade variants always ask for confirmation and leave checkMonth at true.
        StartPayment(itemId, count, DealPayReason.购买, needCheckConfirm , callback, logData, checkMonth);
    }

    /// <summary>
    /// 升级一个物品
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="level"></param>
    /// <param name="callback"></param>
    public void StartUpgarde(int itemId, int level, System.Action<PayResult, int, int> callback, LogData logData)
    {
        StartPayment(itemId, level, DealPayReason.升级, true , callback, logData);
    }

    /// <summary>
    /// 一键满级
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="level"></param>
    /// <param name="callback"></param>
    public void StartQuickUpgarde(int itemId, int level, System.Action<PayResult, int, int> callback, LogData logData)
    {
        StartPayment(itemId, level, DealPayReason.一键满级 , true , callback, logData);
    }

    /// <summary>
    /// 开始一次支付，默认调用的是普通计费点
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="count"></param>
    /// <param name="reason"></param>
    /// <param name="needCheckConfirm">是否需要弹出二次确认</param>
    /// <param name="callback"></param>
    /// <param name="logData"></param>
    private void StartPayment(int itemId, int count, DealPayReason reason, bool needCheckConfirm , System.Action<PayResult, int, int> callback, LogData logData, bool checkMonth = true)
    {
        Debug.Log("StartPayment : " + itemId + " , " + count + " , " + reason + " , " + needCheckConfirm);
        // Non-exact lookup: returns the first entry for this reason whose count is at least the
        // requested one. Entries are sorted by count, so asking for 3 with entries 1, 5 and 10
        // picks the 5 entry.
        LPayItem payItem = LPaymentConfigManager.GetPayConfigItem(itemId, count, reason,false);
        if (payItem == null)
        {
            // No price entry: the charge never starts and isPaying is untouched. The {0} and {1}
            // placeholders are filled per reason; for example, 购买 with count 3 fills them with 购买
            // and x3个 around the item name.
            PayResult result = new PayResult();
            result.code = PayResultCode.配置未找到;
            result.message = "未找到{0}" + LItemManager.Instance.GetItem(itemId).name + "{1}的价格配置信息";
            switch (reason)
            {
                case DealPayReason.购买:
                    result.message = string.Format(result.message, "购买", "x" + count + "个");
                    break;
                case DealPayReason.升级:
                    result.message = string.Format(result.message, "升级", "到" + count + "级");
                    break;
                case DealPayReason.一键满级:
                    result.message = string.Format(result.message, "一键满级", "");
                    break;
            }
            if (callback != null)
            {
                // Charge id and the third argument are -1 because no charge point was chosen.
                callback(result, -1, -1);
            }
        }
        else
        {
            // The currency confirmation dialog appears only when the caller asked for it, the user
            // is not IsSpecialUser, the item id is 1 or 2, and the server flag
            // isNeedCurrencyConfirm is set.
            if (needCheckConfirm && !paySDK.IsSpecialUser && (itemId == 2 || itemId == 1) && LBaseData.isNeedCurrencyConfirm)
            {
                LAldenia.Instance.mInf.OnConfirmBuyCurrenty(itemId, count, payItem.chargeId, payItem.priceInRMB, (result) =>
                {
                    if (result)
                    {
                        // The confirmed call omits checkMonth, so it uses the default true
                        // whatever the caller passed.
                        StartBuyCharge(payItem.chargeId, callback, payItem, logData);
                    }
                    else
                    {
                        // Declining sends 支付失败 through OnPayHandleResult, which clears isPaying
                        // and reports to the callback and event listeners stored there.
                        OnPayHandleResult((int)PayResultCode.支付失败, payItem.chargeId, -1);
                    }
                });
            }
            else
            {
                StartBuyCharge(payItem.chargeId, callback, payItem, logData, checkMonth);   
            }
        }
    }

    /// <summary>
    /// 开始付费
    /// </summary>
    /// <param name="chargeId"></param>
    /// <param name="callback"></param>
    /// <param name="payItem"></param>
    public void StartBuyCharge(int chargeId, System.Action<PayResult, int, int> callback,LPayItem payItem ,LogData logData, bool checkMonth = true)
    {
        // Rejects a second charge while one is in flight and reports the charge id the SDK is
        // currently handling.
        if (!this.IsCanPay)
        {
            PayResult result = new PayResult();
            result.code = PayResultCode.计费中;
            result.message = "当前有其他计费点正在调用中，调用的计费点为：" + Instance.paySDK.curChargeId;
            if (callback != null)
            {
                callback(result, -1, -1);
            }
        }
        else
        {
            // State is stored before any UI step. Branches that return early (month gift, gift UI,
            // listener) keep isPaying true until a later OnPayHandleResult.
            isPaying = true;
            mCurPayItem = payItem;
            mCurLogData = logData;
            // Missing or incomplete log data is only logged; the charge still goes ahead.
            if (LogData.IsNullOrEmpty(mCurLogData))
            {
                LLog.e("当前次调用计费没有传递日志数据不规范，请检查输出LOG！！！");
            }
            mPayCallback = callback;

            LChargeItem config = LPaymentConfigManager.GetCharge(chargeId);
            // The month gift is offered when checkMonth is set, this charge is not itself a
            // month-gift charge, and IsNeedShowMonthGiftUI accepts its price. The flow then
            // continues inside ShowMonthGiftUI's player callback.
            if (checkMonth && !LMonthGiftManager.IsMonthGiftCharge(config.cId) && IsNeedShowMonthGiftUI(config.money))
            {
                // Page id is -1 when the caller gave no LogData.
                var pageId = logData == null ? -1 : logData.pageId;
                ShowMonthGiftUI(config, pageId);
                return;
            }
            if (mPayListener != null)
            {
                // When OnShowGift reports that it showed the confirmation, its own callback later
                // starts or cancels the payment, so this method returns.
                if (IsNeedShowChargeGiftUI(config.isGift))
                {
                    if (ShowChargeGiftUI(config))
                    {
                        return;
                    }
                }

                // When OnStart returns true, the listener has taken over. isGet reports result
                // code 1 without an SDK payment, isContinue starts the SDK payment, and otherwise
                // the charge is cancelled. A false return falls through to the SDK.
                if (mPayListener.OnStart(chargeId, (isContinue, isGet) =>
                {
                    if (isGet)
                    {
                        OnPayHandleResult(1, -1, -1);
                    }
                    else
                    {
                        if (isContinue)
                        {
                            paySDK.startPayment(chargeId);
                        }
                        else
                        {
                            OnCancel((int) PayResultCode.取消);
                        }
                    }
                }))
                {
                    return;
                }
            }
            // Default path when no listener step intercepted the charge.
            paySDK.startPayment(chargeId);
        }
        return;
    }
    #endregion

    #region 优化包月礼包相关

    private void PrintOnTest(string message)
    {
        // Diagnostics appear as errors only in the editor or under one fixed channel id.
        if (Application.isEditor || LChannelID.Current == "9999999")
        {
            Debug.LogError(message);
        }
    }

    /// <summary>
    /// 是否需要开启包月礼包
    /// </summary>
    /// <param name="money"></param>
    /// <returns></returns>
    public bool IsNeedShowMonthGiftUI(float money)
    {
        // Month-gift logic counts as initialized only when LMonthGiftManager has a UI show
        // callback registered.
        if (LMonthGiftManager.OnMonthGiftUIShowCallback == null)
        {
            PrintOnTest("没有调用包月初始化逻辑 MonthGiftManager.Initialize");
            return false;
        }

        // Each branch below only picks a diagnostic message; all of them return false.
        if (!LMonthGiftManager.GetHasMonthGift())
        {
            if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.无)
            {
                PrintOnTest("当前包没有包月礼包");
            }
            else
            {
                if (LMonthGiftManager.GetMonthGiftChargeId(LMonthGiftManager.MonthGiftType) <= 0)
                {
                    PrintOnTest("没有设置包月礼包计费点ID:MonthGiftManager.SetMonthGiftChargeId");
                }
                else
                {
                    PrintOnTest("服务器没有控制开启");
                }
            }
            return false;
        }
        // The month gift is not offered again once it has been bought.
        if (LMonthGiftManager.GetIsMonthGiftHasBuy())
        {
            PrintOnTest("包月礼包已经超过购买了");
            return false;
        }

        var chargeId = LMonthGiftManager.GetMonthGiftChargeId(LMonthGiftManager.MonthGiftType);
        // The month-gift charge id must also exist in the charge table.
        if (LPaymentConfigManager.GetCharge(chargeId) == null)
        {
            PrintOnTest("配置表没有配置包月计费点Id:" + chargeId);
            return false;
        }

        // The server parameter holds "min,max", with an ASCII or full-width comma, or a single
        // value that means an exact price. For "6，30", a price of 10 passes and 50 fails; for "6",
        // only 6 passes. An empty parameter leaves both bounds 0, so only a price of 0 passes.
        string monthGiftPriceRangeString = LBaseData.GetServerParamS("monthGiftPriceRange", "");
        float minPriceRange = 0, maxPriceRange = 0;
        if (!string.IsNullOrEmpty(monthGiftPriceRangeString))
        {
            monthGiftPriceRangeString = monthGiftPriceRangeString.Replace("，", ",");
            if (monthGiftPriceRangeString.Contains(","))
            {
                var priceArr = monthGiftPriceRangeString.Split(',');
                // A part that fails to parse leaves its bound at 0, and only the first two comma
                // parts are read.
                float.TryParse(priceArr[0], out minPriceRange);
                float.TryParse(priceArr[1], out maxPriceRange);
            }
            else
            {
                float.TryParse(monthGiftPriceRangeString, out minPriceRange);
                maxPriceRange = minPriceRange;
            }
        }

        if (minPriceRange > money || maxPriceRange < money)
        {
            PrintOnTest("价格不在"+minPriceRange+" - "+maxPriceRange+" 之间，不需要展示包月礼包");
            return false;
        }
        
        PrintOnTest("可以开启包月礼包逻辑");
        return true;
    }

    /// <summary>
    /// The callback, price entry and log data are captured because confirming the month gift clears
    /// isPaying, and a month-gift charge may then replace these fields. They are restored before
    /// the original outcome is reported.
    /// </summary>
    private void ShowMonthGiftUI(LChargeItem config, int pageId)
    {
        var chargeId = config.cId;
        var _callback = this.mPayCallback;
        var _curItem = this.mCurPayItem;
        var _curLog = this.mCurLogData;
        LMonthGiftManager.CallGameMonthUI(new MonthGiftCallbackParam()
        {
            isGiftCharge = config.isGift,
            chargeId = chargeId,
            title = config.desc,
            pageId = pageId,
            param = config.param,
            monthPriceType = LMonthGiftManager.MonthGiftPriceUse,
            giftType = LMonthGiftManager.MonthGiftType,
            OnPlayerCallback = (isConfirmBuyMontyGift) =>
            {
                // Resumes the original charge. For special users, gift charges are granted
                // directly with the 赠送 code and other charges go through the gift confirmation,
                // falling back to the SDK if nothing was shown. Other users go straight to the
                // SDK.
                System.Action continuePreChargeId = () =>
                {
                    Debug.Log("l continue");
                        if (paySDK.IsSpecialUser)
                        {
                            if (config.isGift)
                            {
                                OnPayHandleResult((int)PayResultCode.赠送, config.cId, -1);
                            }
                            else
                            {
                                if (!ShowChargeGiftUI(config))
                                {
                                    paySDK.startPayment(chargeId);
                                }
                            }
                        }
                        else
                        {
                            paySDK.startPayment(chargeId);
                        }
                };

                if (isConfirmBuyMontyGift)
                {
                    this.isPaying = false;
                    // If the month gift was bought, the original charge is reported as 支付成功;
                    // otherwise, the original charge resumes.
                    LMonthGiftManager.OnBuyMonthGiftButtonClick((__result, __isBuy) =>
                    {
                        this.mPayCallback = _callback;
                        this.mCurPayItem = _curItem;
                        this.mCurLogData = _curLog;
                        if (__result && __isBuy)
                        {
                            OnPayHandleResult((int) PayResultCode.支付成功, config.cId, -1);
                        }
                        else
                        {
                            continuePreChargeId();
                        }
                    });
                }
                else
                {
                    continuePreChargeId();
                }
            }
        });
    }

    private bool ShowChargeGiftUI(LChargeItem config)
    {
        // Fills the money and description into the confirmation text, e.g. money 6 and a
        // description shown as the item being bought.
        string msg = "点击即为二次确认,花费{0}元购买{1}";
        msg = string.Format(msg, config.money, config.desc);
        // Returns the listener's answer. When it is false, nothing was shown, and the callers
        // start the payment themselves.
        bool result = mPayListener.OnShowGift(config.cId, config.desc, msg, (isContinue) =>
        {
            if (isContinue)
            {
                paySDK.startPayment(config.cId);
            }
            else
            {
                OnCancel((int)PayResultCode.取消);
            }
        });
        return result;
    }

    /// <summary>
    /// Gift confirmation applies only to non-gift charges, only for special users, and not in
    /// forced-validate channels; the checks run in that order and any one of them can return false.
    /// </summary>
    public bool IsNeedShowChargeGiftUI(bool isGiftCharge)
    {
        if (isGiftCharge)
            return false;
        if (!paySDK.IsSpecialUser)
            return false;
        if (LAldenia.Instance.IsForceValidateUIChannel)
            return false;
        return true;
    }

    #endregion
    

    private void OnCancel(int code)
    {
        // A cancel goes through the same result path as a payment, with -1 for the ids, so it also
        // clears isPaying and reports a 计费失败 result.
        OnPayHandleResult(code, -1, -1);
    }

    #region 付费次数统计(用于特殊需求)

    /// <summary>
    /// 统计付费次数
    /// </summary>
    /// <param name="chargeId"></param>
    private void SetPaySuccessTimes(int chargeId)
    {
        // Counter per charge id, default 0. It is incremented once for each successful payment of
        // that charge.
        int times = GetPaySuccessTimes(chargeId);
        times++;
        LPlayerUtils.Save("pay_success_times_" + chargeId, times);
    }
    /// <summary>
    /// 获取付费次数
    /// </summary>
    /// <param name="chargeId"></param>
    /// <returns></returns>
    public int GetPaySuccessTimes(int chargeId)
    {
        return LPlayerUtils.GetInt("pay_success_times_" + chargeId , 0);
    }
#endregion

    #region 大计费点逻辑

    /// <summary>
    /// 开始支付一个大面额的计费
    /// </summary>
    /// <param name="chargeId"></param>
    /// <param name="onPayResult"></param>
    /// <param name="logData"></param>
    /// <param name="channel"></param>
    public void StartLargePayment(int chargeId, System.Action<PayResult, int, int> onPayResult, LogData logData , string channel = "CHANNEL")
    {
        // Uses the same busy guard as StartBuyCharge but skips the month-gift, gift and listener
        // steps. It has no price entry, and the channel string goes to the SDK unchanged.
        if (!this.IsCanPay)
        {
            PayResult result = new PayResult();
            result.code = PayResultCode.计费中;
            result.message = "当前有其他计费点正在调用中，调用的计费点为：" + Instance.paySDK.curChargeId;
            if (onPayResult != null)
            {
                onPayResult(result, -1, -1);
            }
        }
        else
        {
            isPaying = true;
            mCurPayItem = null;
            mCurLogData = logData;
            if (LogData.IsNullOrEmpty(mCurLogData))
            {
                LLog.e("当前次调用计费没有传递日志数据不规范，请检查输出LOG！！！");
            }
            mPayCallback = onPayResult;
            paySDK.StartLargePayment(chargeId , channel);
        }
    }

    /// <summary>
    /// 判断当前是否存在大计费点可以调用
    /// </summary>
    /// <returns></returns>
    public bool HasLargeCharge()
    {
        return paySDK.HasLargeCharge();
    }

    #endregion

    // 计费成功失败回调
    internal void OnPayHandleResult(int resultCode, int cid1, int _price)
    {
        // The charge id comes from the SDK's current charge; the cid1 and _price arguments are not
        // read.
        int curChargeId = paySDK.curChargeId;
        float priceRMB = -1;
        // The try covers only the bookkeeping. An exception from the charge lookup or the reward
        // grant is dropped, and finally still clears isPaying and reports the result.
        try
        {
            priceRMB = LPaymentConfigManager.GetCharge(curChargeId).money;
            LLog.d("OnPayHandleResult___" + resultCode + "__" + curChargeId + "_" + priceRMB);
            if (resultCode == (int) PayResultCode.支付成功)
            {
                // Both totals grow by the charge price, e.g. a 6 charge adds 6 to TotalPay and to
                // today's key.
                TotalPay += priceRMB;
                TodayPay += priceRMB;
                SetPaySuccessTimes(curChargeId);
                if (mCurPayItem != null)
                {
                    mCurPayItem.GiveReward();
                }
            }
        }
        catch { }
        finally
        {
            isPaying = false;
            if (mPayCallback != null)
            {
                PayResult result = new PayResult();
                // 支付成功 maps to 计费成功; every other code, including 取消 and 赠送, maps to 计费失败.
                if (resultCode == (int)PayResultCode.支付成功)
                {
                    result.code = PayResultCode.计费成功;
                    result.message = "计费点" + curChargeId + "支付成功";
                }
                else
                {
                    result.code = PayResultCode.计费失败;
                    result.message = "计费点" + curChargeId + "支付失败";
                }
                mPayCallback(result, curChargeId, 4);
                // The event fires only when a callback was stored for this charge.
                if (onPayEvent != null)
                {
                    onPayEvent(resultCode == (int) PayResultCode.支付成功, curChargeId, priceRMB, mCurLogData);
                }
            }
            // For result code 4 with a price of at least 1, the listener may show the small charge
            // gift when the SDK flag asks for it.
            if (resultCode == 4 && priceRMB >= 1)
            {
                if (mPayListener != null)
                {
                    if (paySDK.NeedShowSmallGiftPush)
                    {
                        mPayListener.ShowLittleChargeGift();
                    }
                }
            }
        }
    }
    public void doCheck()
    {
        paySDK.doCheck();
    }
}

public class LogData
{
    internal int pageId;
    public int type;        //支付留存还是消费留存
    public int forItemId;   //是为了官物品
    public int itemCount;   //物品数量

    /// <summary>
    /// The private constructor forces callers through Get.
    /// </summary>
    LogData() { }

    public static LogData Get(LPayReason type, int forItemId, int count, int pageId = -1)
    {
        // Uses a positive pageId argument; otherwise the top page from LLogPageManager, or -1 when
        // that manager does not exist.
        return new LogData() {type = (int) type, forItemId = forItemId, itemCount = count, pageId = (pageId > 0 ? pageId : LLogPageManager.Instance == null ? -1 : LLogPageManager.Instance.TopPageId)};
    }

    /// <summary>
    /// Counts as empty when null, or when type or forItemId is not positive; pageId and itemCount
    /// are not checked, and each missing field is logged separately.
    /// </summary>
    public static bool IsNullOrEmpty(LogData data)
    {
        if (data == null)
        {
            LLog.d("日志数据为空");
            return true;
        }
        var isEmpty = false;
        if(data.type<=0)
        {
            LLog.d("没有设置类型");
            isEmpty = true;
        }
        if (data.forItemId <= 0)
        {
            LLog.d("没有设置消费/计费是为了什么物品");
            isEmpty = true;
        }
        return isEmpty;
    }
}

/// <summary>
/// 计费配置加载管理类
/// </summary>
public class LPaymentConfigManager
{
    /// <summary>
    /// Price configs by item id, charge points by cId, and every indexed LPayItem by its own id
    /// across all items.
    /// </summary>
    private static Dictionary<int, LPayConfigItem> configs = new Dictionary<int, LPayConfigItem>();
    private static Dictionary<int, LChargeItem> charges = new Dictionary<int, LChargeItem>();
    public static Dictionary<int, LPayItem> _payItems = new Dictionary<int, LPayItem>();
    private const string CFG_NAME = "payConfig";

    #region 不同渠道的价格xml文件的处理

    /// <summary>
    /// 初始化购买配置
    /// </summary>
    internal static void Initialize()
    {
        LPayConfigs config = null;
        string path = "data/";
        string filePath = LChannelID.Current;
        string filePathFull = string.Empty;
        string filePathShort = string.Empty;

        // Lookup order: a file named after the lower-cased channel id, then one named after
        // scriptDefineSymbol, then plain payConfig. Each step runs only when the previous one
        // found no file or empty text.
        TextAsset file = null;

        if ((file == null) || string.IsNullOrEmpty(file.text))
        {
            
            // For example, channel id "ABC" gives "data/payConfig-vabc".
            filePathFull = path + "payConfig" + "-v" + filePath.ToLower();
            file = Resources.Load(filePathFull, typeof(TextAsset)) as TextAsset;
        }

        if ((file == null) || string.IsNullOrEmpty(file.text))
        {
            filePathShort = GARVEMEXManager.Instance.scriptDefineSymbol;
            filePathFull = path + "payConfig" + "-v" + filePathShort;
            file = Resources.Load(filePathFull, typeof(TextAsset)) as TextAsset;
        }

        if ((file == null) || string.IsNullOrEmpty(file.text))
        {
            file = Resources.Load(path + CFG_NAME, typeof(TextAsset)) as TextAsset;
        }


        // Setting XmlResolver to null stops the reader from resolving external resources while
        // deserializing.
        XmlSerializer xml = new XmlSerializer(typeof(LPayConfigs));
        StringReader sr = new StringReader(file.text);
        XmlReader r = new XmlTextReader(sr) { XmlResolver = null };
        config = (LPayConfigs)xml.Deserialize(r);

        var cc = 0;
        // Charges are indexed before items because LPayConfigItem.Init reads charge prices from
        // this table.
        for (; cc < config.charges.Count; cc++)
        {
            var cg = config.charges[cc];
            charges[cg.cId] = cg;
        }

        var cb = 0;
        for (; cb < config.items.Count; cb++)
        {
            var cf = config.items[cb];
            cf.Init();
            // A later config with the same item id replaces the earlier one.
            configs[cf.itemId] = cf;
            var kcb = 0;
            for (; kcb < cf.datas.Count; kcb++)
            {
                var item = cf.datas[kcb];
                // Entries without a tenth field keep id -2 and are not indexed; a duplicate id
                // logs a warning, and the last entry wins.
                if (item.id < 0)
                    continue;
                if (_payItems.ContainsKey(item.id))
                {
                    Debug.LogWarning("计费价格信息ID有冲突："+item.id);
                }
                _payItems[item.id] = item;
            }
        }
    }

    /// <summary>
    /// Builds the same LPayConfigs shape from JSON. Missing keys default to 0 or an empty string,
    /// and isGift is true when its number is above 0. Items built here have no parsed datas until
    /// Init runs.
    /// </summary>
    private static LPayConfigs Parse(string content)
    {
        if (string.IsNullOrEmpty(content))
            return null;
        var dic = Json.Deserialize(content) as Dictionary<string, object>;
        if (dic == null)
            return null;
        LPayConfigs cfgs = new LPayConfigs();
        var itemsArr = dic.ContainsKey("items") ? dic["items"] as List<object> : null;
        var chargesArr = dic.ContainsKey("charges") ? dic["charges"] as List<object> : null;
        if (itemsArr != null && itemsArr.Count > 0)
        {
            for (int i = 0; i < itemsArr.Count; i++)
            {
                var obj = itemsArr[i] as Dictionary<string, object>;
                if (obj == null)
                    continue;
                LPayConfigItem itemData = new LPayConfigItem();
                itemData.itemId = obj.ContainsKey("itemId") ? int.Parse(obj["itemId"].ToString()) : 0;
                itemData.content = obj.ContainsKey("content") ? obj["content"].ToString() : "";
                cfgs.items.Add(itemData);
            }
        }
        if (chargesArr != null && chargesArr.Count > 0)
        {
            for (int i = 0; i < chargesArr.Count; i++)
            {
                var obj = chargesArr[i] as Dictionary<string, object>;
                if (obj == null)
                    continue;
                LChargeItem chargeData = new LChargeItem();
                chargeData.cId = obj.ContainsKey("cId") ? int.Parse(obj["cId"].ToString()) : 0;
                chargeData.money = obj.ContainsKey("money") ? float.Parse(obj["money"].ToString()) : 0;
                chargeData.desc = obj.ContainsKey("desc") ? obj["desc"].ToString() : "";
                chargeData.isGift = obj.ContainsKey("isGift") ? int.Parse(obj["isGift"].ToString()) > 0 : false;
                chargeData.param = obj.ContainsKey("param") ? obj["param"].ToString() : "";

                cfgs.charges.Add(chargeData);
            }
        }
        return cfgs;
    }
    #endregion

    /// <summary>
    /// 根据物品ID获取购买配置。可能没有那么就会返回NULL
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public static LPayConfigItem GetPayConfig(int itemId)
    {
        LPayConfigItem config = null;
        configs.TryGetValue(itemId, out config);
        return config;
    }

    /// <summary>
    /// 当单个购买/升级项不存在的时候到多个购买/升级项里查找
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="count"></param>
    /// <param name="forceMath">是否强制进行精确的数量匹配</param>
    /// <returns></returns>
    public static LPayItem GetPayConfigItem(int itemId, int count, DealPayReason reason,bool forceMath = false)
    {
        // Entries of other reasons are skipped by comparing isBuy with the reason's int value.
        LPayConfigItem config = GetPayConfig(itemId);
        if (config == null)
        {
            return null;
        }
        LPayItem result = null;
        LPayItem nearItem = null;
        for (int i = 0; i < config.datas.Count; i++)
        {
            if (config.datas[i].isBuy == (int) reason)
            {
                // nearItem ends as the last entry of this reason, which is the largest count
                // because datas are sorted.
                nearItem = config.datas[i];
                var isMatch = false;
                if (forceMath)
                {
                    isMatch = nearItem.count == count;
                }
                else
                {
                    isMatch = nearItem.count >= count;
                }
                if (isMatch)
                {
                    result = config.datas[i];
                    break;
                }
            }
        }
        if (result == null)
        {
            // Item ids 1 and 2 fall back to that largest entry in non-exact mode. With entries 1,
            // 5 and 10, asking for 20 returns the 10 entry for those ids and null for the others.
            if (itemId == 2 || itemId == 1)
            {
                if (!forceMath)
                {
                    result = nearItem;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 根据计费点ID获取计费信息
    /// </summary>
    /// <param name="chargeId"></param>
    /// <returns></returns>
    public static LChargeItem GetCharge(int chargeId)
    {
        // Returns null for an unknown charge id.
        LChargeItem charge = null;
        charges.TryGetValue(chargeId, out charge);
        return charge;
    }
}

/// <summary>
/// 代表整个配置表信息
/// </summary>
[Serializable]
public class LPayConfigs
{
    public List<LPayConfigItem> items = new List<LPayConfigItem>();
    public List<LChargeItem> charges = new List<LChargeItem>();
}

/// <summary>
/// 代表一个物品ID下的所有购买配置信息。
/// </summary>
[Serializable]
public class LPayConfigItem
{
    public int itemId;
    /// <summary>
    /// Entries are separated by '|'. Each entry is fields separated by '_': isBuy, count, coin,
    /// diamond, fragments, an unread field, discount, chargeId, reward string and an optional id.
    /// </summary>
    public string content;  //购买方式列表（buy的形式，材料升级则是upgrade的形式）

    internal List<LPayItem> datas = new List<LPayItem>();

    internal void Init()
    {
        // Example fragments field "101*3#102*1" gives two costs: item 101 x3 and item 102 x1.
        string[] items = content.Split('|');

        for (int i = 0; i < items.Length; i++)
        {
            LPayItem item = new LPayItem();
            // A parse failure leaves the item partly filled, and it is still added.
            try
            {
                string itemStr = items[i];
                string[] infos = itemStr.Split('_');
                item.isBuy = int.Parse(infos[0]);
                item.count = int.Parse(infos[1]);
                item.priceInCoin = int.Parse(infos[2]);
                item.priceInDiamond = int.Parse(infos[3]);
                string priceInFragmentsConfig = infos[4];
                if (!string.IsNullOrEmpty(priceInFragmentsConfig))
                {
                    item.priceInFragments = new List<LItem>();
                    string[] priceConfigs = priceInFragmentsConfig.Split('#');
                    for (int j = 0; j < priceConfigs.Length; j++)
                    {
                        // Fragment parts without '*' are skipped.
                        if (!priceConfigs[j].Contains("*"))
                            continue;
                        string[] priceConfig = priceConfigs[j].Split('*');
                        LItem costItem = new LItem();
                        costItem.itemId = int.Parse(priceConfig[0]);
                        costItem.Count = int.Parse(priceConfig[1]);
                        item.priceInFragments.Add(costItem);
                    }
                }
                item.priceInLess = int.Parse(infos[6]);
                item.chargeId = int.Parse(infos[7]);
                item.giveReward = infos[8];

                // Charge-backed entries take their RMB price from the charge table; the others get
                // -1.
                if (item.chargeId > 0)
                {
                    var chargeItem = LPaymentConfigManager.GetCharge(item.chargeId);
                    item.priceInRMB = chargeItem.money;
                }
                else
                {
                    item.priceInRMB = -1;
                }

                if (infos.Length >= 10)
                {
                    // The optional tenth field sets the id used by the _payItems index; otherwise,
                    // the id stays -2.
                    int.TryParse(infos[9], out item.id);
                }
            }
            catch (Exception) { }
            datas.Add(item);
        }
        // Sorted through CompareTo: by isBuy, then by ascending count, which GetPayConfigItem
        // relies on.
        datas.Sort();
    }
}

/// <summary>
/// 代表单个物品ID：ID的购买信息。即玩家这么购买。
/// </summary>
[Serializable]
public class LPayItem : IComparable<LPayItem>
{
    /// <summary>
    /// Compared with DealPayReason values, so one-click full level entries use this field too.
    /// </summary>
    public int isBuy;   //1表示购买, 0表示升级
    public int count;   //购买或升级到第几个

    public int priceInCoin;   //金币价格
    public int priceInDiamond;   //钻石价格
    public List<LItem> priceInFragments;    //碎片物品价格

    public float priceInRMB;  //人名币价格
    public int priceInLess;  //打折价格
    public int chargeId;  //计费点
    public string giveReward;   //给予奖励

    public int id = -2;//元配ID .是一个暂时的字段

    public List<LPayRewardInfo> GetRewards()
    {
        List<LPayRewardInfo> rewards = new List<LPayRewardInfo>();
        // Rewards are separated by '*'; empty pieces parse to null and are skipped.
        string[] rewardList = giveReward.Split('*');
        for (int i = 0; i < rewardList.Length; i++)
        {
            LPayRewardInfo info = LPayRewardInfo.Parse(rewardList[i]);
            if(info == null)
                continue;
            rewards.Add(info);
        }

        return rewards;
    }

    /// <summary>
    /// 帮助赠送奖励
    /// </summary>
    public void GiveReward()
    {
        // Applies each reward by type. Item rewards update both LItemManager and
        // LAldenia.Instance.mInf, and unknown types are ignored.
        List<LPayRewardInfo> rewards = GetRewards();
        for (int i = 0; i < rewards.Count; i++)
        {
            LPayRewardInfo info = rewards[i];
            switch ((LPayRewardType)info.type)
            {
                case LPayRewardType.保存键值:
                    LPlayerUtils.Save(info.key, info.value);
                    break;
                case LPayRewardType.升级物品:
                    LItemManager.Instance.UpgradeItem(info.itemId, info.count);
                    LAldenia.Instance.mInf.UpgradeItem(info.itemId, info.count, true);
                    break;
                case LPayRewardType.添加物品:
                    LItemManager.Instance.AddItem(info.itemId, info.count);
                    LAldenia.Instance.mInf.ChangeItemCount(info.itemId, info.count, true);
                    break;
                default:
                    break;
            }
        }
    }

    public int CompareTo(LPayItem other)
    {
        // Orders by isBuy first, then count, using int subtraction.
        if (isBuy == other.isBuy)
        {
            return this.count - other.count;
        }
        else
        {
            return this.isBuy - other.isBuy;
        }
    }

    /// <summary>
    /// Builds a readable price description. For example, isBuy 购买, count 5, coin 100 and discount
    /// 80 gives "购买 5个需要100金币(80);   ".
    /// </summary>
    public override string ToString()
    {
        string msg = "";
        if (priceInCoin > 0)
        {
            msg += priceInCoin + "金币";
            if (priceInLess > 0)
            {
                msg += "(" + priceInLess + ")";
            }
            msg += ";   ";
        }
        if (priceInDiamond > 0)
        {
            msg += priceInDiamond + "钻石";
            if (priceInLess > 0)
            {
                msg += "(" + priceInLess + ")";
            }
            msg += ";   ";
        }
        if (priceInFragments != null && priceInFragments.Count > 0)
        {
            for (int i = 0; i < priceInFragments.Count; i++)
            {
                msg += "材料：" + priceInFragments[i].name + " * " + priceInFragments[i].Count + "；";
            }
        }

        if (chargeId > 0)
        {
            msg += "￥" + priceInRMB + "(计费点" + chargeId + ")";
        }

        // With no price of any kind, the text says the entry is free, e.g. "升级 3级免费".
        if (string.IsNullOrEmpty(msg))
        {
            if (isBuy == (int)DealPayReason.购买)
            {
                msg += count + "个免费";
            }
            else if (isBuy == (int)DealPayReason.升级)
            {
                msg += count + "级免费";
            }
            else
            {
                msg += "免费";
            }
        }
        else
        {
            if (isBuy == (int)DealPayReason.购买)
            {
                msg = count + "个需要" + msg;
            }
            else if (isBuy == (int)DealPayReason.升级)
            {
                msg = count + "级需要" + msg;
            }
            else
            {
                msg = "需要" + msg;
            }
        }

        if (isBuy == (int)DealPayReason.购买)
        {
            msg = "购买 " + msg;
        }
        else if (isBuy == (int)DealPayReason.升级)
        {
            msg = "升级 " + msg;
        }
        else
        {
            msg = "一键满级 " + msg;
        }
        return msg;
    }
}

/// <summary>
///  奖励格式：类型$物品ID（物品类型的时候）$数量（物品类型的时候）$key(保存键值类型才有)$value(保存键值类型才有)
///  以*分割多种奖励
/// </summary>
public class LPayRewardInfo
{
    public static LPayRewardInfo Parse(string data)
    {
        if(string.IsNullOrEmpty(data))
            return null;
        // Expects at least five '$' fields: type, item id, count, key and value.
        string[] infos = data.Split('$');
        LPayRewardInfo info = new LPayRewardInfo();
        info.type = int.Parse(infos[0]);
        info.itemId = int.Parse(infos[1]);
        info.count = int.Parse(infos[2]);
        info.key = infos[3];
        info.value = infos[4];
        return info;
    }

    /// <summary>
    /// Defaults for a reward with no parsed data: type 空, item id and count -1, empty key and
    /// value.
    /// </summary>
    public int type = (int)LPayRewardType.空;
    public int itemId = -1;
    public int count = -1;
    public string key = "";
    public string value = "";
}

/// <summary>
/// 计费点配置信息
/// </summary>
public class LChargeItem
{
    /// <summary>
    /// 计费点ID
    /// </summary>
    public int cId { get; set; }
    /// <summary>
    /// 价格
    /// </summary>
    public float money { get; set; }
    /// <summary>
    /// 描述
    /// </summary>
    public string desc { get; set; }
    /// <summary>
    /// 是否是礼包计费
    /// </summary>
    public bool isGift { get; set; }
    /// <summary>
    /// 参数
    /// </summary>
    public string param { get; set; }
}
