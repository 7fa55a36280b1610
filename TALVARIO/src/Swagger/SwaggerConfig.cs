/*
 * Registers the OpenAPI document generator and serves the generated JSON and its UI page.
 * AddSwagger stores the SwaggerConfig as a singleton and configures one document keyed by its
 * Version. UseSwaggerMiddleware later resolves that same singleton, so AddSwagger must run during
 * service registration first or GetRequiredService throws.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi;

namespace TALVARIO.Util.Swagger;

/// <summary>
/// Swagger 配置（配置节 Swagger）
/// </summary>
public class SwaggerConfig
{
    public string Title { get; set; }
    public string Description { get; set; }
    public string Version { get; set; } = "v1";
}

public static class SwaggerExtensions
{
    /// <summary>
    /// 注册 Swagger 文档：XML 注释（BELRIVEL.WebApi.xml、Valrelio.Entity.xml，存在时）、完整类名作架构ID、Newtonsoft 支持
    /// </summary>
    public static IServiceCollection AddSwagger(this IServiceCollection services, SwaggerConfig config)
    {
        services.AddSingleton(config);
        services.AddSwaggerGen(c =>
        {
            c.SwaggerDoc(config.Version, new OpenApiInfo
            {
                Title = config.Title,
                Description = config.Description,
                Version = config.Version
            });
            // Each XML documentation file is included only if it exists beside the running
            // assembly, so a build without one still starts.
            foreach (var name in new[] { "BELRIVEL.WebApi.xml", "Valrelio.Entity.xml" })
            {
                var xmlPath = Path.Combine(AppContext.BaseDirectory, name);
                if (File.Exists(xmlPath))
                {
                    c.IncludeXmlComments(xmlPath);
                }
            }
            // Full type names as schema IDs keep two classes with the same short name in different
            // namespaces from clashing in the document.
            c.CustomSchemaIds(type => type.FullName);
        }).AddSwaggerGenNewtonsoftSupport();
        return services;
    }

    public static IApplicationBuilder UseSwaggerMiddleware(this IApplicationBuilder app)
    {
        var config = app.ApplicationServices.GetRequiredService<SwaggerConfig>();
        app.UseSwagger();
        // The endpoint path embeds Version, matching the document name given to SwaggerDoc; with
        // the default it is /swagger/v1/swagger.json.
        app.UseSwaggerUI(c => c.SwaggerEndpoint($"/swagger/{config.Version}/swagger.json", config.Title));
        return app;
    }
}
