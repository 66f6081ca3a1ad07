/*
 * Debug logging. Because log, warn, error and assert are marked Conditional, calls to them are
 * removed from builds without ENABLE_LOG, and so is the work of building their arguments.
 * logCallback has no such mark. After InitLogCallback it writes every engine message to the file,
 * whether the message came from these helpers or from anywhere else.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 调试日志。log/warn/error/assert 只在定义了 ENABLE_LOG 的版本里生效；
/// InitLogCallback 之后引擎的每条日志都经 logCallback 写进 persistentDataPath/Log/log.txt
/// </summary>
public static class D
{
    private const string LOG_FOLDER = "Log";
    private const string LOG_FILE = "log.txt";

    /// <summary>
    /// Makes the create-and-append steps run one caller at a time, so lines from simultaneous calls
    /// do not interleave.
    /// </summary>
    private static readonly object mLock = new object();

    /// <summary>
    /// 注册到引擎日志；重复调用只保留一次注册
    /// </summary>
    public static void InitLogCallback()
    {
        // Removing a handler that is not attached does nothing, so this pair leaves exactly one
        // registration however often it runs.
        Application.logMessageReceived -= logCallback;
        Application.logMessageReceived += logCallback;
    }

    /// <summary>
    /// 追加一条日志：时间、类型、内容，错误和异常再带上堆栈
    /// </summary>
    public static void logCallback(string condition, string stackTrace, LogType type)
    {
        string folder = Path.Combine(Application.persistentDataPath, LOG_FOLDER);
        // The timestamp is local time to the millisecond. Every message opens the file, appends
        // one entry and closes it again.
        string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + type + "] " + condition + Environment.NewLine;
        // Log and Warning entries stay on one line. A stack is added only for the three failure
        // types, and only when it is non-empty.
        if ((type == LogType.Error || type == LogType.Exception || type == LogType.Assert) && !string.IsNullOrEmpty(stackTrace))
        {
            line += stackTrace + Environment.NewLine;
        }
        lock (mLock)
        {
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, LOG_FILE), line);
        }
    }

    [Conditional("ENABLE_LOG")]
    public static void log(object message, params object[] args)
    {
        Debug.Log(Format(message, args));
    }

    [Conditional("ENABLE_LOG")]
    public static void warn(object message, params object[] args)
    {
        Debug.LogWarning(Format(message, args));
    }

    [Conditional("ENABLE_LOG")]
    public static void error(object message, params object[] args)
    {
        Debug.LogError(Format(message, args));
    }

    [Conditional("ENABLE_LOG")]
    public static void assert(bool condition)
    {
        assert(condition, "assert failed", false);
    }

    [Conditional("ENABLE_LOG")]
    public static void assert(bool condition, string message)
    {
        assert(condition, message, false);
    }

    /// <summary>
    /// 条件不成立时记一条断言；pause 为 true 时再暂停编辑器
    /// </summary>
    [Conditional("ENABLE_LOG")]
    public static void assert(bool condition, string message, bool pause)
    {
        if (condition)
        {
            return;
        }
        // The condition is known to be false here, so Debug.Assert always logs the message.
        Debug.Assert(condition, message);
        if (pause)
        {
            Debug.Break();
        }
    }

    private static string Format(object message, object[] args)
    {
        // A null message prints as "null".
        string text = message == null ? "null" : message.ToString();
        // string.Format is used only when args are given, so a plain message containing braces is
        // printed as it is. With args, "{0} hp" and 5 give "5 hp".
        if (args != null && args.Length > 0)
        {
            text = string.Format(text, args);
        }
        return text;
    }
}
