/*
 * The channel this build is published on, as the online service reports it ("9999999" is the test
 * channel).
 */

public static class LChannelID
{
    public static string Current
    {
        get
        {
            return LAldenia.Instance.getChannelID();
        }
    }
}
