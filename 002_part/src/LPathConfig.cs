/*
 * Folders the SDK layer writes to, by kind, under Application.persistentDataPath.
 */
using UnityEngine;

public enum ConfigType
{
    IMAGE
}

public static class LPathConfig
{
    public static string getDirPath(ConfigType type)
    {
        return Application.persistentDataPath + "/" + type.ToString().ToLower() + "/";
    }
}
