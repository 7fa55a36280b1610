/*
 * Defines Chloe DbContext subclasses for the business and public databases and registers both once
 * per request scope, reading each connection string from configuration when the context is
 * created.
 */
using Chloe;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace TALVARIO.DB;

/// <summary>
/// 业务库上下文（连接串 ConnectionStrings:BusConnection）
/// </summary>
public class BusContext : DbContext
{
    public BusContext(string connectionString) : base(connectionString) { }
}

/// <summary>
/// 公共库上下文（连接串 ConnectionStrings:PubConnection）
/// </summary>
public class PubContext : DbContext
{
    public PubContext(string connectionString) : base(connectionString) { }
}

public static class DatabaseExtensions
{
    /// <summary>
    /// 注册数据库上下文，每个请求一个实例；IDbContext 即业务库上下文
    /// </summary>
    public static IServiceCollection AddDatabase(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddScoped(sp => new BusContext(configuration.GetConnectionString("BusConnection")));
        services.AddScoped(sp => new PubContext(configuration.GetConnectionString("PubConnection")));
        // IDbContext resolves to the scoped BusContext instance itself, so within one request,
        // code asking for either type gets the same context.
        services.AddScoped<IDbContext>(sp => sp.GetRequiredService<BusContext>());
        return services;
    }
}
