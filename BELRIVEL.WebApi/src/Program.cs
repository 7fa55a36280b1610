/*
 * Bootstraps and runs the web application with minimal hosting. It layers configuration from the
 * configs folder, publishes it through the static Globals holder, initialises Redis and Swagger,
 * and registers services, a config-driven CORS policy and MVC with global filters. It then swaps
 * in Autofac as the container, builds the app and assembles the middleware pipeline.
 * Globals.Configuration must be set before the CORS policy lambda runs, because that lambda reads
 * it, while Globals.Services exists only after Build. CreateHostBuilder offers a separate
 * Startup-based host that Main does not use.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BELRIVEL.Application;
using Valrelio.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using BELRIVEL.WebApi;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using NLog.Web;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using TALVARIO.Util.Swagger;

namespace BELRIVEL.WebApi;

public class Program
{
    private const string policyName = "AllowCors";

    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        
        // Later sources win: configs/appsettings.{Environment}.json (for example
        // appsettings.Development.json) overrides the base file, and environment variables
        // override both. Both files are optional and reload on change.
        builder.Configuration.SetBasePath(builder.Environment.ContentRootPath)
                             .AddJsonFile(Path.Combine("configs", "appsettings.json"), true, true)
                             .AddJsonFile(Path.Combine("configs", $"appsettings.{builder.Environment.EnvironmentName}.json"), true, true)
                             .AddEnvironmentVariables();

        Globals.Configuration = builder.Configuration;

        #region Redis缓存

        builder.Host.UseNLog();
        
        var redisConfig = builder.Configuration.GetSection("RedisConfig").Get<RedisConfig>();
        // If the RedisConfig section is missing, Get returns null and this line throws at startup;
        // the ! only silences the compiler.
        RedisCacheUtil.Initialize(redisConfig!.ConnectionString!);

        #endregion

        #region Swagger

        var swaggerConfig = builder.Configuration.GetSection("Swagger").Get<SwaggerConfig>();
        builder.Services.AddSwagger(swaggerConfig!);

        #endregion
        
        // 数据上下文访问器
        builder.Services.AddHttpContextAccessor();
        builder.Services.AddSingleton<IHttpContextAccessor,HttpContextAccessor>();
        // 单例爬虫服务
        builder.Services.AddSingleton<CrawlerService>();

        //EF数据库
        builder.Services.AddDatabase(builder.Configuration);

        builder.Services.AddMemoryCache();
        builder.Services.AddResponseCaching();
        builder.Services.AddSession();
        builder.Services.AddCors(options =>
            options.AddPolicy(policyName,
                builder =>
                {
                    // Each value is split on commas without trimming, so "a, b" yields "a" and "
                    // b". A missing key makes Split throw when the policy is built.
                    var allowOrigins = Globals.Configuration["cors:allowOrigins"].Split(",").ToArray();
                    var allowMethods = Globals.Configuration["cors:allowMethods"].Split(",").ToArray();
                    var allowHeaders = Globals.Configuration["cors:allowHeaders"].Split(",").ToArray();
                    // Credentials are allowed, so origins must be listed explicitly; a configured
                    // "*" would make the CORS builder reject the policy.
                    builder.WithOrigins(allowOrigins).WithMethods(allowMethods).WithHeaders(allowHeaders).AllowCredentials();
                }));

        // AddControllersAsServices at the end of this chain registers controllers in the
        // container, so Autofac constructs them.
        builder.Services.AddControllers(options =>
            {
                // Both filters are added globally and apply to every controller action.
                options.Filters.Add(typeof(WebApiAuthorizeAttribute));
                options.Filters.Add(typeof(WebApiExceptionFilter));
            })
            .ConfigureApiBehaviorOptions(options =>
            {
                // Autofac can resolve arrays, so without this a string[] parameter is taken for a service
                options.DisableImplicitFromServicesParameters = true;
                // Invalid input yields HTTP 200 with state warn and only the first error message.
                // With two failing fields the second message is dropped, and with none the message
                // is an empty string.
                options.InvalidModelStateResponseFactory = context =>
                {
                    var messages = context.ModelState
                        .Where(m => m.Value != null && m.Value.ValidationState == Microsoft.AspNetCore.Mvc.ModelBinding.ModelValidationState.Invalid)
                        .SelectMany(m => m.Value!.Errors)
                        .Select(e => e.ErrorMessage)
                        .ToList();
                    var result = new HttpResult()
                    {
                        code = 200,
                        state = "warn",
                        message = messages.FirstOrDefault() ?? ""
                    };
                    return new OkObjectResult(result);
                };
            })
            // Add Newtonsoft support
            .AddNewtonsoftJson(options =>
            {
                // Null properties are left out of JSON responses.
                options.SerializerSettings.NullValueHandling = NullValueHandling.Ignore;
            })
            .AddControllersAsServices();
        
        // Raises the pool minimum to 280 worker and 280 I/O threads, so request bursts get threads
        // without waiting for the pool's gradual ramp-up.
        ThreadPool.SetMinThreads(280, 280);

        builder.Host.UseNLog();
        // Autofac replaces the default service provider, and the module's registrations are added
        // to the container alongside the collected services.
        builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory())
                    .ConfigureContainer<ContainerBuilder>(containerBuilder =>
                    {
                        containerBuilder.RegisterModule<AutofacModuleRegister>();
                    });

        var app = builder.Build();
        
        #region 配置虚根路径

        // Set only after Build, because the provider exists from this point on; code reading
        // Globals.Services earlier would find it unset.
        Globals.Services = app.Services;
        // Binds the whole root configuration, so VirtualPath is read from a top-level key.
        var virtualPathCfg = builder.Configuration.Get<VirtualPathConfig>();
        var virtualPath = virtualPathCfg.VirtualPath;
        Globals.VirtualPath = virtualPath;

        #endregion

        HttpContextBase.Configure(app.Services.GetRequiredService<IHttpContextAccessor>(), app.Environment);

        // Swagger UI and the detailed exception page are enabled only in Development.
        if (app.Environment.IsDevelopment())
        {
            app.UseSwaggerMiddleware();
            app.UseDeveloperExceptionPage();
        }

        Configurator.Initialize();

        // Static files are served before HTTPS redirection and routing, so matching file requests
        // end here without redirect, CORS or authorization.
        app.UseStaticFiles();
        app.UseHttpsRedirection();
        app.UseRouting();
        // CORS sits between routing and authorization, so preflight requests are answered with the
        // named policy before authorization runs.
        app.UseCors(policyName);
        app.UseMiddleware<HttpRequestMiddleware>();
        app.UseMiddleware();
        app.UseResponseCaching();
        app.UseAuthorization();
        app.UseEndpoints(endpoints =>
        {
            // A plain-text reply at the root path, outside the controllers.
            endpoints.MapGet("/", async context =>
            {
                await context.Response.WriteAsync("Hello World!");
            });
            endpoints.MapControllers();
        });
        app.Run();
    }

    /// <summary>
    /// Builds a generic host that uses Autofac and NLog and hands configuration to Startup; Main
    /// configures its own host directly and does not call this.
    /// </summary>
    public static IHostBuilder CreateHostBuilder(string[] args) =>
        Host.CreateDefaultBuilder(args)
            .UseServiceProviderFactory(new AutofacServiceProviderFactory())
            .ConfigureWebHostDefaults(webBuilder =>
            {
                webBuilder.UseNLog().UseStartup<Startup>();
            });


    private static readonly int minThreads = 200;

}
