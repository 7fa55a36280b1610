/*
 * Writes a message and optional exception at Trace level to the logger named TaskLogger.
 */
using System;
using TALVARIO.Util;
using NLog;

namespace TALVARIO.Log;

public class TaskLogger : AbsLogger
{
    protected static NLog.Logger logger;

    /// <summary>
    /// Runs once before the first Log call and swaps in a freshly read global NLog configuration.
    /// </summary>
    static TaskLogger()
    {
        LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(configFile);
        logger = LogManager.GetLogger("TaskLogger");
    }

    public static void Log(string message, Exception? ex = null)
    {
        LogEventInfo eventInfo = new LogEventInfo
        {
            Message = message,
            Exception = ex,
            Level = NLog.LogLevel.Trace
        };
        logger.Log(eventInfo);
    }
}
