/*
 * Writes a plain message, with no exception or properties, at Trace level to the logger named
 * TraceLogger.
 */
using NLog;
using TALVARIO.Util;

namespace TALVARIO.Log;

public class TraceLogger : AbsLogger
{
    protected static NLog.Logger logger;

    /// <summary>
    /// Loads configFile as it is read on first use of this class.
    /// </summary>
    static TraceLogger()
    {
        LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(configFile);
        logger = LogManager.GetLogger("TraceLogger");
    }

    public static void Log(string message)
    {
        LogEventInfo eventInfo = new LogEventInfo();
        eventInfo.Message = message;
        eventInfo.Level = LogLevel.Trace;

        logger.Log(eventInfo);
    }
}
