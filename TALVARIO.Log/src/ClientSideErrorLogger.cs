/*
 * Passes caller-built NLog events unchanged to the logger named ClientSideErrorLog.
 */
using TALVARIO.Util;
using NLog;

namespace TALVARIO.Log;

public class ClientSideErrorLogger : AbsLogger
{
    protected static NLog.Logger logger;

    /// <summary>
    /// Runs once on first use and replaces the process-wide NLog configuration by rereading
    /// configFile.
    /// </summary>
    static ClientSideErrorLogger()
    {
        LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(configFile);
        logger = LogManager.GetLogger("ClientSideErrorLog");
    }

    public static void Log(LogEventInfo eventInfo)
    {
        logger.Log(eventInfo);
    }
}
