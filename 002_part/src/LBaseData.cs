/*
 * Parameters that the server sets for the SDK layer. This build has no parameter server, so every
 * parameter keeps the default the caller names, and buying currency needs no extra confirmation.
 */

public static class LBaseData
{
    public static bool isNeedCurrencyConfirm = false;

    public static string GetServerParamS(string key, string defaultValue)
    {
        return defaultValue;
    }

    public static bool GetServerParamB(string key, bool defaultValue)
    {
        return defaultValue;
    }
}
