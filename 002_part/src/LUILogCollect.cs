/*
 * Handles Unity log messages in two independent ways. When NeedSendToServer and
 * LLogPageManager.isNewSDK are both set, a message or stack trace containing one of the listener
 * exception names is sent once to LAldenia.Instance.recordErrorLog. In the editor, or on channel
 * "9999999", errors and suspicious messages are appended to log.txt in a per-app directory. Before
 * the first write on a device, any existing log.txt is moved once to a numbered backup file.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
internal class LUILogCollect : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so the most recently awakened component becomes the instance.
    /// </summary>
    internal static LUILogCollect Instance;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Application.logMessageReceived += OnLogger;
    }

    /// <summary>
    /// The parameters follow the order of Unity's log callback (condition, stackTrace, type), and
    /// the method only forwards them to ParseLog.
    /// </summary>
    void OnLogger(string condition, string stackTrace, LogType type)
    {
        ParseLog(condition, stackTrace, type);
    }

    //解析日志 类型根据异常类型建立
    private void ParseLog(string condition, string stackTrace, LogType type)
    {
        if (NeedSendToServer && LLogPageManager.isNewSDK)
        {
            // Lowercased copies are matched against the lowercase listeners, but the original text
            // is what gets recorded. The break sends a log at most once, even when several
            // listeners match.
            string tmpCondition = condition.ToLower();
            string tmpStackTrace = stackTrace.ToLower();
            for (int i = 0; i < listeners.Length; i++)
            {
                if (tmpCondition.Contains(listeners[i]) || tmpStackTrace.Contains(listeners[i]))
                {
                    LAldenia.Instance.recordErrorLog(condition + "=>" + stackTrace);
                    break;
                }
            }
        }
        //当是PC平台或者测试包时，记录更多日志
        if (Application.isEditor || LAldenia.Instance.getChannelID() == "9999999")
        {
            switch (type)
            {
                case LogType.Error:
                case LogType.Exception:
                    WriteToFile(condition + "--------------" + stackTrace + "--------------");
                    break;
                default:
                    // Log types other than Error and Exception are written only when the stack
                    // trace contains one of these substrings, and this match is case-sensitive.
                    // For example, a Warning whose stack contains "NullReferenceException" is
                    // written to the file.
                    if (!String.IsNullOrEmpty(stackTrace) && (stackTrace.Contains("Null") || stackTrace.Contains("Miss") || stackTrace.Contains("Exception")))
                    {
                        WriteToFile(condition + "--------------" + stackTrace + "--------------");
                    }
                    break;
            }
        }
    }
    //把日志写到文件中
    void WriteToFile(string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        // The timestamp goes after the message, followed by a blank line that separates entries.
        message += System.DateTime.Now.ToLocalTime() + "\n\n";
        string path = "";
        // On platforms other than the Windows editor and Android, path stays empty, so the
        // directory becomes just appId + "/".
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            path = LPathConfig.getDirPath(ConfigType.IMAGE);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            path = "mnt/sdcard/u3dLog/";
        }

        path = path + LAldenia.Instance.appId + "/";

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        string dirPath = path;
        path += "log.txt";
        // This is a one-time rotation guarded by a stored flag. If log_back_0 and log_back_1
        // already exist, the old log.txt becomes log_back_2. The flag is then set to 1, so the
        // rotation never runs again on this device.
        if (LPlayerUtils.GetInt("log_version_iiiii", 0) == 0)
        {
            if (File.Exists(path))
            {
                int index = 0;
                while (true)
                {
                    if (File.Exists(dirPath + "log_back_" + index + ".txt"))
                    {
                        index++;
                    }
                    else
                    {
                        break;
                    }
                }

                File.Move(path, dirPath + "log_back_" + index + ".txt");
            }

            LPlayerUtils.Save("log_version_iiiii", 1);
        }

        if (!File.Exists(path))
        {
            // The handle from File.Create is closed so that the FileStream below can open the
            // file.
            File.Create(path).Close();
        }

        StreamWriter sw = null;
        FileStream fs = null;
        try
        {
            // The file is opened in Append mode. Exceptions thrown inside this try are discarded,
            // and the finally block closes the writer before the stream.
            fs = new FileStream(path, FileMode.Append);
            sw = new StreamWriter(fs);
            sw.Write(message);

        }
        catch
        {
        }
        finally
        {
            if (sw != null)
                sw.Close();
            if (fs != null)
                fs.Close();
        }
    }
    /// <summary>
    /// Turns off only the upload branch in ParseLog; file logging does not depend on it.
    /// </summary>
    internal bool NeedSendToServer = true;
    /// <summary>
    /// These names are compared against lowercased text, so they must stay lowercase.
    /// </summary>
    string[] listeners = new string[]
    {
        "stackoverflowexception", "outofmemoryexception", "platformnotsupportedexception", "androidjavaexception"//最常导致crash的几种日志，定位崩溃用
    };
}
