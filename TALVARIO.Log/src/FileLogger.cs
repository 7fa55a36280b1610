/*
 * Writes a message and optional exception at Trace level to the logger named FileLogger.
 */
using System;
using TALVARIO.Util;
using NLog;

namespace TALVARIO.Log;

public class FileLogger : AbsLogger
{
    protected static NLog.Logger logger;

    static FileLogger()
    {
        // Rules in the loaded file decide whether Trace events from this logger reach any target.
        LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(configFile);
        logger = LogManager.GetLogger("FileLogger");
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
