using Autofac;
using Valrelio.Domain;

namespace BELRIVEL.Application
{
	/// <summary>
	/// 注册业务层（Valrelio.Domain）的所有类：每个请求一个实例，公开属性自动注入（服务之间可互相引用）。
	/// 已在 IServiceCollection 中注册的类型（如单例 CrawlerService）保持原注册
	/// </summary>
	public class AutofacModuleRegister : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterAssemblyTypes(typeof(DataAccessor).Assembly)
				.Where(t => t.IsPublic)
				.AsSelf()
				.InstancePerLifetimeScope()
				.PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies)
				.PreserveExistingDefaults();
		}
	}
}
