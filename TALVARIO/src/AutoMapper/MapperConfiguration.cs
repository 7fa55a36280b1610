/*
 * Holds the registry of custom member mappings that MapperExt consults. On first use, Configurator
 * loads the Valrelio.Entity assembly, creates each concrete IMapper found there and lets it
 * declare mappings through CreateMap and Map. Each Map call compiles its source expression once
 * into a getter stored under the destination member name. Lookups walk the source type's base
 * chain, so a map declared for a base class also applies to derived sources with the same
 * destination type.
 */
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;

namespace TALVARIO.AutoMapper
{
    /// <summary>
    /// 映射注册：实体程序集中每个 IMapper 实现在 Register 里用 CreateMap 声明映射
    /// </summary>
    public interface IMapper
    {
        void Register(IMapperConfiguration mapper);
    }

    public interface IMapperConfiguration
    {
        IMappingExpression<TSource, TDest> CreateMap<TSource, TDest>();
    }

    public interface IMappingExpression<TSource, TDest>
    {
        /// <summary>
        /// 目标成员 dest 取 source 表达式的值（按目标成员类型转换）
        /// </summary>
        IMappingExpression<TSource, TDest> Map(Expression<Func<TDest, object>> dest, Expression<Func<TSource, object>> source);
    }

    /// <summary>
    /// 一对类型之间声明的成员映射；其余成员按同名复制
    /// </summary>
    internal class TypeMap
    {
        /// <summary>
        /// Keyed by destination property name; a later Map call for the same member replaces the
        /// earlier getter.
        /// </summary>
        public readonly Dictionary<string, Func<object, object>> Members = new Dictionary<string, Func<object, object>>();
    }

    internal class MapperConfiguration : IMapperConfiguration
    {
        internal readonly ConcurrentDictionary<(Type, Type), TypeMap> Maps = new ConcurrentDictionary<(Type, Type), TypeMap>();

        public IMappingExpression<TSource, TDest> CreateMap<TSource, TDest>()
        {
            // 同一对类型再次注册时在原有映射上追加
            return new MappingExpression<TSource, TDest>(Maps.GetOrAdd((typeof(TSource), typeof(TDest)), _ => new TypeMap()));
        }

        internal TypeMap Find(Type source, Type dest)
        {
            // Only the exact destination type is matched. For example, with source Derived : Base
            // and a map registered for (Base, Dto), Find(Derived, Dto) tries (Derived, Dto), then
            // (Base, Dto), and returns that map.
            for (var type = source; type != null; type = type.BaseType)
            {
                if (Maps.TryGetValue((type, dest), out var map))
                {
                    return map;
                }
            }
            return null;
        }
    }

    internal class MappingExpression<TSource, TDest> : IMappingExpression<TSource, TDest>
    {
        private readonly TypeMap _map;

        public MappingExpression(TypeMap map)
        {
            _map = map;
        }

        public IMappingExpression<TSource, TDest> Map(Expression<Func<TDest, object>> dest, Expression<Func<TSource, object>> source)
        {
            // For value-type members, boxing to object wraps the member access in a Convert node;
            // unwrapping it recovers the MemberExpression. A destination expression that is not a
            // plain member access fails the cast on the next line.
            var body = dest.Body is UnaryExpression unary ? unary.Operand : dest.Body;
            var member = ((MemberExpression)body).Member.Name;
            // Compiled once at registration, so mapping calls only invoke the delegate.
            var getter = source.Compile();
            _map.Members[member] = src => getter((TSource)src);
            return this;
        }
    }

    public static class Configurator
    {
        internal static readonly MapperConfiguration Configuration = new MapperConfiguration();
        private static bool _initialized;
        private static readonly object _locker = new object();

        /// <summary>
        /// 注册实体程序集 Valrelio.Entity 中所有 IMapper 实现的映射
        /// </summary>
        public static void Initialize()
        {
            // The lock plus the flag make the assembly scan run once even when several threads
            // start mapping at the same time.
            lock (_locker)
            {
                if (_initialized)
                {
                    return;
                }
                var assembly = Assembly.Load("Valrelio.Entity");
                foreach (var type in assembly.GetTypes().Where(t => typeof(IMapper).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
                {
                    ((IMapper)Activator.CreateInstance(type)).Register(Configuration);
                }
                // The flag is set only after every mapper has registered, so an exception in a
                // mapper leaves it false and the next call scans again.
                _initialized = true;
            }
        }

        internal static MapperConfiguration Current
        {
            get
            {
                // The unlocked check is a fast path; Initialize repeats it under the lock.
                if (!_initialized)
                {
                    Initialize();
                }
                return Configuration;
            }
        }
    }
}
