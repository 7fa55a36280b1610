/*
 * Configures Autofac so that each public type in the assembly holding DataAccessor, and each
 * controller type loaded from the BELRIVEL.WebApi assembly, is registered as itself and gets its
 * public settable properties filled by the container. Domain types live one per lifetime scope and
 * yield to registrations already present. Once the container is built, a short-lived scope
 * resolves CacheService to warm caches, and a failure there is logged instead of stopping startup.
 */
using Autofac;
using Valrelio.Domain;

namespace BELRIVEL.Application
{
    /// <summary>
    /// 注册业务层（Valrelio.Domain）的所有类：每个请求一个实例，公开属性自动注入（服务之间可互相引用）。
    /// 已在 IServiceCollection 中注册的类型（如单例 CrawlerService）保持原注册；容器建好后填充缓存
    /// </summary>
    public class AutofacModuleRegister : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // PreserveExistingDefaults keeps an earlier registration of the same type as the
            // default, so this scan does not replace, for example, a singleton registered before
            // it.
            builder.RegisterAssemblyTypes(typeof(DataAccessor).Assembly)
                .Where(t => t.IsPublic)
                .AsSelf()
                .InstancePerLifetimeScope()
                .PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies)
                .PreserveExistingDefaults();
            // 控制器（AddControllersAsServices）同样属性注入：Service、productService、_dictService……
            builder.RegisterAssemblyTypes(System.Reflection.Assembly.Load("BELRIVEL.WebApi"))
                .Where(t => typeof(Microsoft.AspNetCore.Mvc.ControllerBase).IsAssignableFrom(t))
                .AsSelf()
                .PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies);
            // 启动时按需填充缓存（分类、品牌、配置、字典、汇率、语言包……）
            builder.RegisterBuildCallback(container =>
            {
                try
                {
                    // The scope is disposed right after warming, so the scoped instances created
                    // for it are released instead of living as long as the root container.
                    using var scope = container.BeginLifetimeScope();
                    scope.Resolve<CacheService>().DemandCache();
                }
                catch (Exception ex)
                {
                    TALVARIO.Log.ExLogger.Log("DemandCache", ex);
                }
            });
        }
    }
}
