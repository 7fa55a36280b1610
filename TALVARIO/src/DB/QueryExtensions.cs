/*
 * Extension helpers over Chloe IQuery and IDbContext: paging that runs a count query and then a
 * page query, conditional Where helpers, a soft-delete filter and lookup by primary key. The key
 * and IsDeleted filters are built as expression trees at run time so they work for any entity
 * type, and KeyOf decides which property is the key.
 */
using System.Linq.Expressions;
using System.Reflection;
using Chloe;
using Chloe.Annotations;

namespace TALVARIO.DB;

public static class QueryExtensions
{
    /// <summary>
    /// 取一页数据及总条数；orderByKey 为 true 时按主键排序后再分页
    /// </summary>
    public static PageList<T> ToPageList<T>(this IQuery<T> query, PageParam param, bool orderByKey = false)
    {
        // Counting runs on the unpaged query, so RecordCount is the total across all pages; paging
        // therefore costs two queries.
        int recordCount = query.Count();
        var list = Page(query, param, orderByKey).ToList();
        return new PageList<T>(list, param.Page, param.Size, recordCount);
    }

    public static async Task<PageList<T>> ToPageListAsync<T>(this IQuery<T> query, PageParam param, bool orderByKey = false)
    {
        int recordCount = await query.CountAsync();
        var list = await Page(query, param, orderByKey).ToListAsync();
        return new PageList<T>(list, param.Page, param.Size, recordCount);
    }

    static IQuery<T> Page<T>(IQuery<T> query, PageParam param, bool orderByKey)
    {
        if (orderByKey)
        {
            var key = KeyOf(typeof(T));
            var x = Expression.Parameter(typeof(T), "x");
            var selector = Expression.Lambda(Expression.Property(x, key), x);
            // OrderBy is generic in the key type, which is known only at run time, so the method
            // is closed with MakeGenericMethod and invoked by reflection.
            var orderBy = typeof(IQuery<T>).GetMethod(nameof(IQuery<T>.OrderBy)).MakeGenericMethod(key.PropertyType);
            query = (IQuery<T>)orderBy.Invoke(query, new object[] { selector });
        }
        // For example, Page 3 with Size 10 skips 20 rows and takes 10; without orderByKey, row
        // order comes from the query as given.
        return query.Skip((param.Page - 1) * param.Size).Take(param.Size);
    }

    public static IQuery<T> WhereIf<T>(this IQuery<T> query, bool condition, Expression<Func<T, bool>> predicate)
    {
        return condition ? query.Where(predicate) : query;
    }

    public static IQuery<T> WhereIfNotNull<T, TValue>(this IQuery<T> query, TValue value, Expression<Func<T, bool>> predicate)
    {
        // For reference or nullable values, null skips the filter; for non-nullable value types
        // the value is never null, so the filter always applies.
        return value != null ? query.Where(predicate) : query;
    }

    public static IQuery<T> WhereIfNotNullOrEmpty<T>(this IQuery<T> query, string value, Expression<Func<T, bool>> predicate)
    {
        return !string.IsNullOrEmpty(value) ? query.Where(predicate) : query;
    }

    /// <summary>
    /// 排除已软删除（IsDeleted）的记录
    /// </summary>
    public static IQuery<T> FilterDeleted<T>(this IQuery<T> query)
    {
        var x = Expression.Parameter(typeof(T), "x");
        // The entity must have an IsDeleted property comparable to a bool constant, or building
        // the expression throws.
        var notDeleted = Expression.Equal(Expression.Property(x, "IsDeleted"), Expression.Constant(false));
        return query.Where(Expression.Lambda<Func<T, bool>>(notDeleted, x));
    }

    /// <summary>
    /// 按主键取一条记录，没有时为 null
    /// </summary>
    public static Task<T> QueryByIdAsync<T>(this IDbContext dbContext, object id)
    {
        return dbContext.Query<T>().FirstOrDefaultAsync(KeyEquals<T>(id));
    }

    public static Task<T> GetByIdAsync<T>(this IDbContext dbContext, object id)
    {
        return dbContext.QueryByIdAsync<T>(id);
    }

    internal static Expression<Func<T, bool>> KeyEquals<T>(object id)
    {
        var key = KeyOf(typeof(T));
        var x = Expression.Parameter(typeof(T), "x");
        // The id is wrapped in a conversion to the key's property type; if no conversion exists
        // between the id's runtime type and the key type, building the expression throws.
        var value = Expression.Convert(Expression.Constant(id), key.PropertyType);
        return Expression.Lambda<Func<T, bool>>(Expression.Equal(Expression.Property(x, key), value), x);
    }

    /// <summary>
    /// 主键：标了 [Column(IsPrimaryKey = true)] 的属性，没有时为名为 Id 的属性
    /// </summary>
    internal static PropertyInfo KeyOf(Type type)
    {
        var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        // An explicit [Column(IsPrimaryKey = true)] wins; otherwise a property named id in any
        // letter case is used, and a type with neither makes First throw
        // InvalidOperationException.
        return properties.FirstOrDefault(p => p.GetCustomAttribute<ColumnAttribute>(true)?.IsPrimaryKey == true)
            ?? properties.First(p => string.Equals(p.Name, "id", StringComparison.OrdinalIgnoreCase));
    }
}
