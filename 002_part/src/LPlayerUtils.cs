/*
 * Stores player settings in PlayerPrefs with both key and value passed through LMD5Code.Encode,
 * and every key salted with a per-device id. The static constructor loads that id once, so all
 * keys depend on it. Reads encode the default the same way and run the stored text through
 * LMD5Code.Decode, and the int and float getters then parse the decoded text.
 */
using UnityEngine;

/// <summary>
/// 玩家相关信息存储工具类
/// </summary>
public class LPlayerUtils
{
    private static string imei;
    static LPlayerUtils()
    {
        // The id must be loaded before any Save or Get, because every stored key is Encode(key +
        // imei). A different id would leave earlier entries unreachable under new keys.
        imei = GetSavedImei();
    }
    
    /// <summary>
    /// 获得本机IMEI
    /// </summary>
    /// <returns></returns>
    public static string GetSavedImei()
    {
        string d = SystemInfo.deviceUniqueIdentifier.ToString();
        string s = PlayerPrefs.GetString("imei", "");
        // On first run the device identifier is saved under the plain key "imei", so later runs
        // reuse that stored value rather than reading SystemInfo again.
        if (string.IsNullOrEmpty(s))
        {
            PlayerPrefs.SetString("imei", d);
            PlayerPrefs.Save();
            return d;
        }
        else
        {
            return s;
        }
    }
    private static void Save()
    {
        PlayerPrefs.Save();
    }
    private string GetKey(string key)
    {
        return LMD5Code.Encode(key + imei);
    }

    //以下提供三种数据类型存储
    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(LMD5Code.Encode(key + imei), LMD5Code.Encode(value));
        // Every setter writes to disk immediately through PlayerPrefs.Save.
        Save();
    }
    public static string GetString(string key, string defaultValue)
    {
        // The default is encoded before lookup, so the Decode call treats a missing key exactly
        // like a stored value.
        return LMD5Code.Decode(PlayerPrefs.GetString(LMD5Code.Encode(key + imei), LMD5Code.Encode(defaultValue)));
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetString(LMD5Code.Encode(key + imei), LMD5Code.Encode(value.ToString()));
        Save();
    }
    public static int GetInt(string key, int defaultValue)
    {
        int result = defaultValue;
        bool parsed = int.TryParse(LMD5Code.Decode(PlayerPrefs.GetString(LMD5Code.Encode(key + imei), LMD5Code.Encode(defaultValue.ToString()))), out result);
        return parsed ? result : defaultValue;
    }

    public static void Save(string key, float value)
    {
        PlayerPrefs.SetString(LMD5Code.Encode(key + imei), LMD5Code.Encode(value.ToString()));
        Save();
    }
    public static float GetFloat(string key, float defaultValue)
    {
        float result = defaultValue;
        bool parsed = float.TryParse(LMD5Code.Decode(PlayerPrefs.GetString(LMD5Code.Encode(key + imei), LMD5Code.Encode(defaultValue.ToString()))), out result);
        return parsed ? result : defaultValue;
    }

    public static bool HasKey(string key)
    {
        // Checks the same salted, encoded key that the setters write.
        return PlayerPrefs.HasKey(LMD5Code.Encode(key + imei));
    }
}
