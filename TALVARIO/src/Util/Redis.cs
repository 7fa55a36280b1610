/*
 * Stores and reads values in Redis over one shared connection. RedisCacheUtil owns a lazily
 * created ConnectionMultiplexer and the helpers for database choice, expiry, JSON conversion and
 * key scanning. RedisHelper calls those same internals, so both classes use one connection and one
 * encoding. Values are normally JSON text, RedisHelper.Set with isRaw writes plain strings, and
 * FromValue reads either form back.
 */
using Newtonsoft.Json;
using StackExchange.Redis;

namespace TALVARIO.Util;

/// <summary>
/// Redis缓存（StackExchange.Redis）：值以JSON字符串保存
/// </summary>
public static class RedisCacheUtil
{
    /// <summary>
    /// The connection opens on first database access, not at startup, using
    /// RedisConfig:ConnectionString.
    /// </summary>
    private static Lazy<ConnectionMultiplexer> _connection = new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(Globals.Configuration["RedisConfig:ConnectionString"]));

    /// <summary>
    /// 以连接串建立连接，RedisHelper 共用此连接
    /// </summary>
    public static void Initialize(string connectionString)
    {
        // Replaces the factory, so the next first access builds the connection from this string.
        _connection = new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(connectionString));
    }

    internal static IDatabase GetDatabase(int dbIndex = -1)
    {
        // -1 selects the connection's default database.
        return _connection.Value.GetDatabase(dbIndex);
    }

    internal static Expiration ToExpiry(TimeSpan? expire)
    {
        // No expire maps to Expiration.Default; a TimeSpan becomes a relative expiry.
        return expire.HasValue ? expire.Value : Expiration.Default;
    }

    internal static string ToValue(object value)
    {
        return JsonConvert.SerializeObject(value);
    }

    internal static T FromValue<T>(RedisValue value)
    {
        if (value.IsNull)
        {
            return default;
        }
        // Raw abc returns abc, JSON text "abc" with quotes is parsed to abc, and a raw string that
        // itself starts with a quote is parsed as JSON.
        string text = value;
        // 原样保存的字符串（非JSON）直接返回
        if (typeof(T) == typeof(string) && !text.StartsWith("\""))
        {
            return (T)(object)text;
        }
        return JsonConvert.DeserializeObject<T>(text);
    }

    /// <summary>
    /// 按模式查找键；不含通配符时按包含匹配
    /// </summary>
    internal static List<string> ScanKeys(string pattern, int dbIndex, int pageSize)
    {
        // Without *, ? or [ the text is wrapped, so "user" searches *user*.
        if (pattern.IndexOfAny(new[] { '*', '?', '[' }) < 0)
        {
            pattern = "*" + pattern + "*";
        }
        var db = GetDatabase(dbIndex);
        // Keys come from every primary server, with replicas skipped and Distinct removing
        // repeats; pageSize is the SCAN page size, not a cap on results.
        return _connection.Value.GetServers()
            .Where(s => !s.IsReplica)
            .SelectMany(s => s.Keys(db.Database, pattern, pageSize))
            .Select(k => k.ToString())
            .Distinct()
            .ToList();
    }

    public static T Get<T>(string key)
    {
        return FromValue<T>(GetDatabase().StringGet(key));
    }

    public static bool Set(string key, object value, TimeSpan? expire = null)
    {
        return GetDatabase().StringSet(key, ToValue(value), ToExpiry(expire));
    }

    public static bool Exists(string key)
    {
        return GetDatabase().KeyExists(key);
    }

    public static bool Delete(string key)
    {
        return GetDatabase().KeyDelete(key);
    }

    public static List<string> GetKeysByPattern(string pattern, int pageSize)
    {
        return ScanKeys(pattern, -1, pageSize);
    }
}

/// <summary>
/// Redis操作，dbIndex 选择数据库
/// </summary>
public static class RedisHelper
{
    /// <summary>
    /// 原样取出字符串值
    /// </summary>
    public static string Get(string key)
    {
        // No JSON decoding: a stored JSON string comes back with its quotes, and a missing key
        // gives null.
        return RedisCacheUtil.GetDatabase().StringGet(key);
    }

    /// <summary>
    /// isDeserialize 为 true 时把JSON解析为对象
    /// </summary>
    public static object Get(string key, bool isDeserialize)
    {
        var text = Get(key);
        // Untyped Json.NET parsing returns JObject or JArray for structures and plain values for
        // primitives.
        return isDeserialize && text != null ? JsonConvert.DeserializeObject(text) : text;
    }

    public static T Get<T>(string key, int dbIndex = -1)
    {
        return RedisCacheUtil.FromValue<T>(RedisCacheUtil.GetDatabase(dbIndex).StringGet(key));
    }

    public static async Task<T> GetAsync<T>(string key, int dbIndex = -1)
    {
        return RedisCacheUtil.FromValue<T>(await RedisCacheUtil.GetDatabase(dbIndex).StringGetAsync(key));
    }

    /// <summary>
    /// 保存；isRaw 为 true 时字符串原样保存，否则序列化为JSON
    /// </summary>
    public static bool Set(string key, object value, bool isRaw = false, int dbIndex = -1, TimeSpan? expire = null)
    {
        // Raw mode stores ToString text, which FromValue returns as is unless it starts with a
        // quote.
        var text = isRaw ? value?.ToString() : RedisCacheUtil.ToValue(value);
        return RedisCacheUtil.GetDatabase(dbIndex).StringSet(key, text, RedisCacheUtil.ToExpiry(expire));
    }

    public static Task<bool> SetAsync(string key, object value, TimeSpan? expireSeconds = null, int dbIndex = -1)
    {
        return RedisCacheUtil.GetDatabase(dbIndex).StringSetAsync(key, RedisCacheUtil.ToValue(value), RedisCacheUtil.ToExpiry(expireSeconds));
    }

    public static bool Exists(string key, int dbIndex = -1)
    {
        return RedisCacheUtil.GetDatabase(dbIndex).KeyExists(key);
    }

    public static Task<bool> ExistsAsync(string key, int dbIndex = -1)
    {
        return RedisCacheUtil.GetDatabase(dbIndex).KeyExistsAsync(key);
    }

    /// <summary>
    /// 删除多个键，返回实际删除的数量
    /// </summary>
    public static long Remove(params string[] keys)
    {
        // One delete over all keys in the default database; the count covers only keys that
        // existed.
        return RedisCacheUtil.GetDatabase().KeyDelete(keys.Select(k => (RedisKey)k).ToArray());
    }

    public static bool Remove(string key, int dbIndex)
    {
        return RedisCacheUtil.GetDatabase(dbIndex).KeyDelete(key);
    }

    public static List<string> GetKeysByPttern(string pattern, int dbIndex)
    {
        // Uses a fixed SCAN page size of 250.
        return RedisCacheUtil.ScanKeys(pattern, dbIndex, 250);
    }
}
