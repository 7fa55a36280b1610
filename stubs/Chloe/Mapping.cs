// Stand-in for the Chloe ORM: turns Chloe's mapping attributes into linq2db mapping (metadata reader).
using System.Collections.Concurrent;
using System.Reflection;
using Chloe.Annotations;
using LinqToDB.Mapping;
using LinqToDB.Metadata;

namespace Chloe
{
    internal sealed class EntityMap
    {
        static readonly ConcurrentDictionary<Type, EntityMap> Cache = new ConcurrentDictionary<Type, EntityMap>();
        internal static readonly MappingSchema Schema = CreateSchema();

        public string Table;
        public PropertyInfo[] Columns;
        public PropertyInfo[] Keys;
        public PropertyInfo Identity;
        public string Sequence;

        public static EntityMap Of(Type type) => Cache.GetOrAdd(type, Build);

        static MappingSchema CreateSchema()
        {
            var schema = new MappingSchema("Chloe");
            schema.AddMetadataReader(new ChloeMetadataReader());
            return schema;
        }

        static EntityMap Build(Type type)
        {
            var map = new EntityMap { Table = type.GetCustomAttribute<Annotations.TableAttribute>(true)?.Name ?? type.Name };
            map.Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsMappable(p.PropertyType) && p.GetCustomAttribute<NotMappedAttribute>(true) == null)
                .ToArray();
            map.Keys = map.Columns.Where(p => p.GetCustomAttribute<Annotations.ColumnAttribute>(true)?.IsPrimaryKey == true).ToArray();
            if (map.Keys.Length == 0)
                map.Keys = map.Columns.Where(p => string.Equals(p.Name, "id", StringComparison.OrdinalIgnoreCase)).Take(1).ToArray();
            map.Identity = map.Columns.FirstOrDefault(p => p.IsDefined(typeof(AutoIncrementAttribute), true) || p.IsDefined(typeof(SequenceAttribute), true));
            // Chloe's rule: with no column marked, a single Int16/32/64 primary key is auto-increment unless [NonAutoIncrement].
            if (map.Identity == null && map.Keys.Length == 1 && (map.Keys[0].PropertyType == typeof(short) || map.Keys[0].PropertyType == typeof(int) || map.Keys[0].PropertyType == typeof(long))
                && !map.Keys[0].IsDefined(typeof(NonAutoIncrementAttribute), true))
                map.Identity = map.Keys[0];
            map.Sequence = map.Identity?.GetCustomAttribute<SequenceAttribute>(true)?.Name;
            return map;
        }

        static bool IsMappable(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(DateTimeOffset)
                || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(byte[]);
        }

        public string ColumnName(PropertyInfo p) => p.GetCustomAttribute<Annotations.ColumnAttribute>(true)?.Name ?? p.Name;
    }

    internal sealed class ChloeMetadataReader : IMetadataReader
    {
        public MappingAttribute[] GetAttributes(Type type)
        {
            if (type.GetCustomAttribute<Annotations.TableAttribute>(true) == null)
                return [];
            return [new LinqToDB.Mapping.TableAttribute(EntityMap.Of(type).Table) { IsColumnAttributeRequired = false }];
        }

        public MappingAttribute[] GetAttributes(Type type, MemberInfo memberInfo)
        {
            if (memberInfo is not PropertyInfo || type.Assembly == typeof(EntityMap).Assembly || type.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute)))
                return [];
            var map = EntityMap.Of(type);
            var p = map.Columns.FirstOrDefault(c => c.Name == memberInfo.Name);
            if (p == null)
                return [new NotColumnAttribute()];
            var list = new List<MappingAttribute> { new LinqToDB.Mapping.ColumnAttribute(map.ColumnName(p)) { IsPrimaryKey = map.Keys.Contains(p), IsIdentity = p == map.Identity } };
            if (map.Keys.Contains(p))
                list.Add(new PrimaryKeyAttribute(Array.IndexOf(map.Keys, p)));
            if (p == map.Identity)
                list.Add(new IdentityAttribute());
            if (p == map.Identity && map.Sequence != null)
                list.Add(new SequenceNameAttribute(map.Sequence));
            return list.ToArray();
        }

        public MemberInfo[] GetDynamicColumns(Type type) => [];

        public string GetObjectID() => ".Chloe.MetadataReader.";
    }
}
