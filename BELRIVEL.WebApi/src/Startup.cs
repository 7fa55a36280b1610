/*
 * Configures the application through a Startup class that the runtime drives in order. The
 * constructor builds layered configuration from the configs folder and stores it in Globals,
 * ConfigureServices registers Swagger, infrastructure services, CORS and MVC, ConfigureContainer
 * adds the Autofac module, and Configure assembles the middleware pipeline. It mirrors
 * Program.Main with differences: Swagger is served in every environment, JSON keeps declared
 * property names, and the root Autofac scope is exposed through AutofacContainer.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Valrelio.Domain;
using BELRIVEL.Application;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using TALVARIO.AutoMapper;
using Microsoft.AspNetCore.Mvc;
using TALVARIO.DB;
using Microsoft.OpenApi;
using Microsoft.AspNetCore.Http;
using TALVARIO.Util;
using TALVARIO.Util.Swagger;
using Newtonsoft.Json;

namespace BELRIVEL.WebApi
{
    public class Startup
    {
        /// <summary>
        /// Kept from the constructor for the HttpContextBase call in Configure.
        /// </summary>
        private IHostEnvironment _env;

        public Startup(IHostEnvironment env)
        {
            _env = env;
            // Same layering as Program: the environment-specific JSON overrides the base file, and
            // environment variables override both. Both files are optional and reload on change.
            var builder = new ConfigurationBuilder()
                .SetBasePath(env.ContentRootPath)
                .AddJsonFile(Path.Combine("configs", "appsettings.json"), true, true)
                .AddJsonFile(Path.Combine("configs", $"appsettings.{env.EnvironmentName}.json"),
                    true, true)
                .AddEnvironmentVariables();

            Configuration = builder.Build();

            // Published statically so the CORS policy lambda, which reads Globals rather than this
            // property, can find the values.
            Globals.Configuration = Configuration;
        }

        public IConfigurationRoot Configuration { get; }
        // ConfigureServices is where you register dependencies. This gets
        // called by the runtime before the Configure method, below.
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddSwaggerGen(c =>
            {
                // The document name v1 must match the /swagger/v1/swagger.json endpoint registered
                // in Configure.
                c.SwaggerDoc("v1",  new OpenApiInfo()
                {
                    Title = "BELRIVEL WebApi",
                    Description = "API for BELRIVEL",
                    Version = "v1",
                    Contact = new OpenApiContact()
                    {
                        Name = "Alex Morgan",
                        Email = "dev@team.example"
                    }
                }
                );
                
                // 启用注释
                var xmlPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BELRIVEL.WebApi.xml");
                // Both XML documentation files are read from the base directory at startup.
                // Passing false keeps controller summaries out of the tag descriptions.
                c.IncludeXmlComments(xmlPath, false);
                var xmlModelPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"Valrelio.Entity.xml");
                c.IncludeXmlComments(xmlModelPath);

                // Full type names as schema ids keep same-named types from different namespaces
                // apart, for example two LoginInputDto classes.
                c.CustomSchemaIds(type => type.FullName);
            }).AddSwaggerGenNewtonsoftSupport();

            services.AddHttpContextAccessor();
            services.AddSingleton<IHttpContextAccessor,HttpContextAccessor>();
            // 单例爬虫服务
            services.AddSingleton<CrawlerService>();

            //EF数据库
            services.AddDatabase(Configuration);
            services.AddMemoryCache();
            services.AddResponseCaching();
            services.AddSession();
            // The policy name comes from the instance field at the end of the class and matches
            // the one passed to UseCors.
            services.AddCors(options =>
            options.AddPolicy(policyName,
                builder =>
                {
                    var allowOrigins = Globals.Configuration["cors:allowOrigins"].Split(",").ToArray();
                    var allowMethods = Globals.Configuration["cors:allowMethods"].Split(",").ToArray();
                    var allowHeaders = Globals.Configuration["cors:allowHeaders"].Split(",").ToArray();
                    builder.WithOrigins(allowOrigins).WithMethods(allowMethods).WithHeaders(allowHeaders).AllowCredentials();
                }));

            services.AddControllers(options =>
            {
                options.Filters.Add(typeof(WebApiAuthorizeAttribute));
                options.Filters.Add(typeof(WebApiExceptionFilter));
            })
                // Add Newtonsoft support
                .AddNewtonsoftJson(options =>
                {
                    options.SerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                    // A DefaultContractResolver without a naming strategy writes property names as
                    // declared. It replaces the camel-case resolver that AddNewtonsoftJson would
                    // otherwise use.
                    options.SerializerSettings.ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver();
                })
                .AddControllersAsServices();
            
            // Same thread-pool floor as Program: 280 worker threads and 280 I/O threads.
            ThreadPool.SetMinThreads(280, 280);
        }

        // ConfigureContainer is where you can register things directly
        // with Autofac. This runs after ConfigureServices so the things
        // here will override registrations made in ConfigureServices.
        // Don't build the container; that gets done for you by the factory.
        public void ConfigureContainer(ContainerBuilder builder)
        {
            builder.RegisterModule(new AutofacModuleRegister());
        }

        // Configure is where you add middleware. This is called after
        // ConfigureServices. You can use IApplicationBuilder.ApplicationServices
        // here if you need to resolve things from the container.
        public void Configure(IApplicationBuilder app, IHostEnvironment env, ILoggerFactory loggerFactory)
        {
            #region 配置虚根路径

            // Published once the container is built, so static code can resolve services through
            // Globals.
            Globals.Services = app.ApplicationServices;
            // Binds the whole root configuration, so VirtualPath comes from a top-level key.
            var virtualPathCfg = Configuration.Get<VirtualPathConfig>();
            var virtualPath = virtualPathCfg.VirtualPath;
            Globals.VirtualPath = virtualPath;

            #endregion

            // HttpContextBase receives the accessor and environment before any request runs, since
            // the pipeline is only assembled below.
            HttpContextBase.Configure(app.ApplicationServices.GetRequiredService<IHttpContextAccessor>(), _env);

            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            // Swagger JSON and UI are served in every environment here, not only in Development.
            app.UseSwagger();
            app.UseSwaggerUI(c=> {
                //指定 Swagger JSON 终结点
                c.SwaggerEndpoint("/swagger/v1/swagger.json", "BELRIVEL.WebApi V1");
                // The browser requests these scripts from these paths, so they must exist as
                // static files served by UseStaticFiles below.
                c.InjectJavascript("/swagger-ui/jquery.js", "text/javascript");
                c.InjectJavascript("/swagger-ui/swagger_translator.js", "text/javascript");
            });

            Configurator.Initialize();

            // Static files are handled before HTTPS redirection and routing, so file requests skip
            // redirect, CORS and authorization.
            app.UseStaticFiles();

            // Keeps the Autofac root lifetime scope for code that resolves from the container
            // directly.
            AutofacContainer = app.ApplicationServices.GetAutofacRoot();

            app.UseHttpsRedirection();
            app.UseRouting();
            // CORS must sit between UseRouting and UseAuthorization for the named policy to apply
            // to endpoints.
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
        }

        public ILifetimeScope AutofacContainer { get; private set; }


        /// <summary>
        /// Both the registration and the application of the CORS policy read this field, so the two
        /// names always match.
        /// </summary>
        private readonly string policyName = "AllowCors";

        /// <summary>
        /// 最小线程数
        /// </summary>
        private static readonly int minThreads = 200;

    }
}
