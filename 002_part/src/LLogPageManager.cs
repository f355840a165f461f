/*
 * Page tracking for the pay logs. Nothing opens a tracked page, so Instance stays null and LogData
 * takes the page it is given. isNewSDK lets LUILogCollect send crash logs to the online service.
 */

public class LLogPageManager
{
    public static LLogPageManager Instance = null;
    public static bool isNewSDK = true;

    public int TopPageId = -1;
}
