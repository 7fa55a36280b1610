/*
 * Process-wide static access to configuration, the service provider, the current request and
 * client addresses. Globals and HttpContextBase are filled by assignment or Configure at startup;
 * until then AppSettingsConfig calls throw on a null Configuration, Current returns null and
 * MapPath falls back to the application base directory. IPHelper reads the request through
 * HttpContextBase, so it returns an empty string outside a request.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace TALVARIO.Util;

/// <summary>
/// 全局对象：配置、服务容器、虚根路径
/// </summary>
public static class Globals
{
    public static IConfiguration Configuration { get; set; }
    public static IServiceProvider Services { get; set; }
    public static string VirtualPath { get; set; }
}

public static class AppSettingsConfig
{
    public static string GetConfigValue(string key)
    {
        return Globals.Configuration[key];
    }

    public static T GetSection<T>(string key)
    {
        return Globals.Configuration.GetSection(key).Get<T>();
    }
}

/// <summary>
/// 当前请求上下文
/// </summary>
public static class HttpContextBase
{
    private static IHttpContextAccessor _accessor;
    private static IHostEnvironment _env;

    public static void Configure(IHttpContextAccessor accessor, IHostEnvironment env)
    {
        _accessor = accessor;
        _env = env;
    }

    public static HttpContext Current => _accessor?.HttpContext;

    /// <summary>
    /// 站点路径（~/x 或 /x）转为内容根目录下的物理路径
    /// </summary>
    public static string MapPath(string path)
    {
        // Strips leading ~ characters and slashes and switches to the platform separator, so
        // "~/upload/a.png" becomes upload/a.png under the content root.
        var relative = path.TrimStart('~').TrimStart('/', '\\').Replace('/', Path.DirectorySeparatorChar);
        return Path.Combine(_env?.ContentRootPath ?? AppContext.BaseDirectory, relative);
    }

    /// <summary>
    /// 客户端IP
    /// </summary>
    public static string HostAddress => IPHelper.GetTrueIP();
}

public static class IPHelper
{
    /// <summary>
    /// 客户端真实IP：优先取代理转发头 X-Forwarded-For 的第一个地址
    /// </summary>
    public static string GetTrueIP()
    {
        var context = HttpContextBase.Current;
        if (context == null)
        {
            return "";
        }
        // Several values arrive comma-joined as "client, proxy1, proxy2"; the first entry is the
        // one returned.
        string forwarded = context.Request.Headers["X-Forwarded-For"];
        if (!string.IsNullOrWhiteSpace(forwarded))
        {
            return forwarded.Split(',')[0].Trim();
        }
        var address = context.Connection.RemoteIpAddress;
        if (address == null)
        {
            return "";
        }
        // IPv4 peers seen on a dual-stack socket are reported in dotted IPv4 form instead of the
        // ::ffff: mapped form.
        return (address.IsIPv4MappedToIPv6 ? address.MapToIPv4() : address).ToString();
    }
}

public static class IPCheck
{
    public static bool IsIPV4(string ip)
    {
        // The four-part check rejects shorthand such as a single number, which IPAddress.TryParse
        // would still accept as IPv4.
        return ip != null && ip.Split('.').Length == 4 && IPAddress.TryParse(ip, out var address) && address.AddressFamily == AddressFamily.InterNetwork;
    }
}
