/*
 * Copies data between objects by reflection. Map is the central dispatcher: collection targets go
 * to MapList, simple targets go to Convert, and other targets get a new or given instance. Each
 * writable property of that instance is filled from a registered member getter, or else from a
 * source property with the same name, matched exactly first and then case-insensitively. Values
 * pass through MemberValue, which calls back into Map for nested objects and lists, so a whole
 * object graph is mapped. Property lists per type are cached in two concurrent dictionaries.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;

namespace TALVARIO.AutoMapper;

/// <summary>
/// 对象映射：先按同名属性复制（大小写不敏感，简单类型转换，集合逐个映射），再套用注册的成员映射
/// </summary>
public static class MapperExt
{
    /// <summary>
    /// Readable public instance properties that are not indexers, computed once per type.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, PropertyInfo[]> _readable = new ConcurrentDictionary<Type, PropertyInfo[]>();
    private static readonly ConcurrentDictionary<Type, PropertyInfo[]> _writable = new ConcurrentDictionary<Type, PropertyInfo[]>();

    /// <summary>
    /// 映射为新的 TDest 对象（列表逐个映射，PageList 映射为 PageResult）
    /// </summary>
    public static TDest MapTo<TDest>(this object source)
    {
        if (source == null)
        {
            return default;
        }
        // A null source returns default(TDest), for example 0 for int or null for a class.
        return (TDest)Map(source, typeof(TDest), null);
    }

    /// <summary>
    /// 映射到已有对象（列表则清空后填入），返回该对象
    /// </summary>
    public static TDest MapTo<TSource, TDest>(this TSource source, TDest dest)
    {
        if (source == null)
        {
            return dest;
        }
        // The runtime type of dest is used so that properties declared on a derived instance are
        // filled too; a null source leaves dest untouched.
        return (TDest)Map(source, dest?.GetType() ?? typeof(TDest), dest);
    }

    public static List<TDest> MapToList<TDest>(this IEnumerable source)
    {
        if (source == null)
        {
            return null;
        }
        return (List<TDest>)Map(source, typeof(List<TDest>), null);
    }

    private static object Map(object source, Type destType, object dest)
    {
        var elementType = ElementType(destType);
        // Strings are IEnumerable of char, so they are excluded to avoid mapping text character by
        // character.
        if (elementType != null && source is IEnumerable items && source is not string)
        {
            return MapList(items, destType, elementType, (IList)dest);
        }
        if (IsSimple(destType))
        {
            return Convert(source, destType);
        }
        // Without a given dest, the target type needs a public parameterless constructor.
        dest ??= Activator.CreateInstance(destType);
        var sourceType = source.GetType();
        // Null when no map is registered for this pair or for the source's base types; then only
        // name matching applies.
        var typeMap = Configurator.Current.Find(sourceType, destType);
        var sourceProperties = _readable.GetOrAdd(sourceType, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray());
        foreach (var property in _writable.GetOrAdd(destType, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.SetMethod.IsPublic && p.GetIndexParameters().Length == 0).ToArray()))
        {
            // A registered getter wins over a same-named source property.
            if (typeMap != null && typeMap.Members.TryGetValue(property.Name, out var getter))
            {
                object value;
                try
                {
                    value = getter(source);
                }
                catch (Exception ex) when (ex is NullReferenceException || ex is ArgumentNullException)
                {
                    // 源表达式中途为 null（如 f.PicList.FirstOrDefault() 而 PicList 为 null）时按 null 处理
                    value = null;
                }
                property.SetValue(dest, MemberValue(value, property.PropertyType));
                continue;
            }
            // For example, destination Name takes source Name if present, otherwise the first of
            // NAME or name found in property order.
            var from = sourceProperties.FirstOrDefault(p => p.Name == property.Name)
                ?? sourceProperties.FirstOrDefault(p => string.Equals(p.Name, property.Name, StringComparison.OrdinalIgnoreCase));
            if (from != null)
            {
                // Source properties without a destination partner are ignored, and destination
                // properties without a source keep their current or default value.
                property.SetValue(dest, MemberValue(from.GetValue(source), property.PropertyType));
            }
            else if (property.Name == "ResultList" && source is IEnumerable list)
            {
                // PageList（本身是列表）映射为 PageResult 时，列表内容进入 ResultList
                property.SetValue(dest, MemberValue(list, property.PropertyType));
            }
        }
        return dest;
    }

    private static object MapList(IEnumerable items, Type destType, Type elementType, IList dest)
    {
        // Arrays and interfaces such as IList<T> or IEnumerable<T> cannot be instantiated, so a
        // List<T> of the element type is built instead; a given dest list is reused and cleared
        // first.
        var list = dest ?? (IList)Activator.CreateInstance(destType.IsArray || destType.IsInterface ? typeof(List<>).MakeGenericType(elementType) : destType);
        list.Clear();
        foreach (var item in items)
        {
            // Null items stay null; other items are mapped to the element type.
            list.Add(item == null ? null : Map(item, elementType, null));
        }
        // For array targets, the filled list is copied into a new array of exactly its length.
        if (destType.IsArray)
        {
            var array = Array.CreateInstance(elementType, list.Count);
            list.CopyTo(array, 0);
            return array;
        }
        return list;
    }

    /// <summary>
    /// 属性值：可直接赋值的原样赋值，否则转换或映射为目标类型
    /// </summary>
    private static object MemberValue(object value, Type type)
    {
        if (value == null)
        {
            // Null for a non-nullable value type becomes its default, for example 0 for int, so
            // SetValue does not throw; null for reference or Nullable types stays null.
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
        }
        // Assignable values are set as they are, so for reference types the destination holds the
        // same object as the source.
        if (type.IsInstanceOfType(value))
        {
            return value;
        }
        return Map(value, type, null);
    }

    private static object Convert(object value, Type type)
    {
        if (type.IsInstanceOfType(value))
        {
            return value;
        }
        if (type == typeof(string))
        {
            // Any value becomes text through ToString; for example, 5 becomes "5".
            return value.ToString();
        }
        var target = Nullable.GetUnderlyingType(type) ?? type;
        // Blank text maps to the type's default: 0 for int, null for int?.
        if (value is string text && string.IsNullOrWhiteSpace(text))
        {
            return target == type ? Activator.CreateInstance(type) : null;
        }
        if (target.IsEnum)
        {
            // Strings are parsed by member name ignoring case, and numbers are taken by underlying
            // value.
            return value is string name ? Enum.Parse(target, name, true) : Enum.ToObject(target, value);
        }
        if (target == typeof(Guid))
        {
            return Guid.Parse(value.ToString());
        }
        if (value is Enum)
        {
            // An enum headed for a numeric type is first turned into its long value, so a member
            // with value 3 becomes int 3 below.
            value = System.Convert.ToInt64(value);
        }
        // Invariant culture makes "1.5" parse as 1.5 regardless of server locale; values that
        // cannot be converted throw.
        return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
    }

    private static bool IsSimple(Type type)
    {
        var target = Nullable.GetUnderlyingType(type) ?? type;
        // object counts as simple, so an object-typed target receives the value unchanged through
        // the first check in Convert.
        return target.IsPrimitive || target.IsEnum || target == typeof(string) || target == typeof(decimal) || target == typeof(DateTime)
            || target == typeof(DateTimeOffset) || target == typeof(TimeSpan) || target == typeof(Guid) || target == typeof(object);
    }

    /// <summary>
    /// 集合类型的元素类型（数组、List&lt;T&gt;、IList&lt;T&gt; 等），非集合为 null
    /// </summary>
    private static Type ElementType(Type type)
    {
        if (type.IsArray)
        {
            return type.GetElementType();
        }
        // Because && binds before ||, this reads: string, or a non-interface type that is not
        // IEnumerable.
        if (type == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(type) && !type.IsInterface)
        {
            return null;
        }
        // Generic collection interfaces such as IEnumerable<T> or IList<T> yield their first type
        // argument.
        if (type.IsGenericType && type.IsInterface && typeof(IEnumerable).IsAssignableFrom(type))
        {
            return type.GetGenericArguments()[0];
        }
        // Enumerable concrete types that are not IList, such as HashSet<T>, are treated as plain
        // objects.
        if (!typeof(IList).IsAssignableFrom(type))
        {
            return null;
        }
        // For List<T> or PageList<T>, the IList<T> interface gives T; a non-generic IList such as
        // ArrayList gives null.
        return type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))?.GetGenericArguments()[0];
    }
}
