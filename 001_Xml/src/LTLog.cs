/*
 * Log takes no arguments, and calling it does nothing.
 */
using UnityEngine;

public class LTLog
{
    public static void Log()
    {
    }
}
