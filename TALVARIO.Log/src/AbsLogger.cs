/*
 * Holds the NLog configuration file path that each logger subclass loads.
 */
using System;
using System.IO;

namespace TALVARIO.Log;

public abstract class AbsLogger
{
    public static string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configs/nlog.config");
}
