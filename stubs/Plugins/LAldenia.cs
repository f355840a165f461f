/*
 * Stand-in for the SDK's online service (LAldenia). It is ready at once: a handler added to OnInit is
 * called when it is added. Redeem codes (CDK) are looked up in a small table of its own and answered
 * as {"status":1,"data":["type_itemId_count",...]}; an unknown code gets {"status":0,"data":[]}.
 * Error logs are kept in a list instead of being sent; play logs and item reports go nowhere.
 */
using System;
using System.Collections.Generic;

public class LAldenia
{
    private static LAldenia _instance;
    public static LAldenia Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LAldenia();
            }
            return _instance;
        }
    }

    public static event Action OnInit
    {
        add
        {
            if (value != null)
            {
                value();
            }
        }
        remove
        {
        }
    }

    private static readonly Dictionary<string, string[]> m_cdKeys = new Dictionary<string, string[]>()
    {
        { "VIP505", new string[] { "1_505_1" } },
        { "GIFT501", new string[] { "1_501_1" } },
        { "DIAMOND500", new string[] { "1_901_1" } },
        { "COIN25000", new string[] { "1_905_1" } },
        { "HERO1001", new string[] { "1_907_1" } },
        { "WEAPON401", new string[] { "1_911_1" } },
        { "GOLD888", new string[] { "1_915_888" } },
        { "LEVEL10", new string[] { "3_1_10" } },
        { "ALLLEVEL", new string[] { "3_-1_1", "1_508_1" } },
    };

    public string appId = "10001";
    public bool IsForceValidateUIChannel = false;
    public LAldeniaLogSender logSender = new LAldeniaLogSender();
    public LAldeniaInf mInf = new LAldeniaInf();
    public List<string> errorLogs = new List<string>();

    public string getChannelID()
    {
        return "10000";
    }

    public void recordErrorLog(string log)
    {
        errorLogs.Add(log);
    }

    public void GetCDKeyData(string code, Action<bool, string> callback)
    {
        string[] data;
        if (m_cdKeys.TryGetValue(code.Trim().ToUpper(), out data))
        {
            callback(true, "{\"status\":1,\"data\":[\"" + string.Join("\",\"", data) + "\"]}");
        }
        else
        {
            callback(true, "{\"status\":0,\"data\":[]}");
        }
    }
}

/// <summary>
/// Takes the play logs the game sends at the end of a run.
/// </summary>
public class LAldeniaLogSender
{
    public void sendPlayLog(bool win, int reviveTimes, float distance, int score, int seconds, int coins)
    {
    }
}

/// <summary>
/// The service's item reports and its confirmation before currency is bought (always confirmed).
/// </summary>
public class LAldeniaInf
{
    public void OnConfirmBuyCurrenty(int itemId, int count, int chargeId, float priceRMB, Action<bool> callback)
    {
        callback(true);
    }

    public void UpgradeItem(int itemId, int level, bool byPay)
    {
    }

    public void ChangeItemCount(int itemId, int count, bool byPay)
    {
    }
}
