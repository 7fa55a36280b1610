/*
 * Records operation entries at Trace level to the OptLogger logger, attaching the action arguments
 * as a serialized Arguments event property; the enum overload tags the message with the category
 * name.
 */
using NLog;
using TALVARIO.Util;

namespace TALVARIO.Log;

public class OptLogger : AbsLogger
{
    protected static NLog.Logger logger;

    static OptLogger()
    {
        LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(configFile);
        logger = LogManager.GetLogger("OptLogger");
    }

    public static void Log(string message, object? actionArguments, int jsonSettingType = 1)
    {
        LogEventInfo eventInfo = new LogEventInfo();
        eventInfo.Message = message;
        eventInfo.Level = LogLevel.Trace;

        // Null arguments leave the Arguments property unset.
        if (actionArguments != null)
        {
            eventInfo.Properties["Arguments"] = JsonHelper.Serialize(actionArguments, jsonSettingType);
        }

        logger.Log(eventInfo);
    }

    /// <summary>
    /// Example: type ErpConflictLog and message "x" log "[ErpConflictLog] x" with jsonSettingType
    /// 1.
    /// </summary>
    public static void Log(string message, object? actionArguments, OptLoggerType type)
    {
        Log($"[{type}] {message}", actionArguments);
    }
}

/// <summary>
/// 操作日志类别
/// </summary>
public enum OptLoggerType
{
    ErpConflictLog
}
