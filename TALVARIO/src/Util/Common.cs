/*
 * Small static helpers for outgoing HTTP, random codes, time-ordered IDs, configured key checks,
 * reflection-based property copying and DataTable-to-entity mapping. The classes do not call one
 * another. The two HTTP helpers each hold one HttpClient shared for the process. IdHelper keeps
 * its last timestamp and sequence in static fields guarded by a lock. SecretKeys and CheckNotNull
 * depend on Globals.Configuration and the Warning exception from this namespace.
 */
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using KellermanSoftware.CompareNetObjects;

namespace TALVARIO.Util;

public static class CommonUtils
{
    /// <summary>
    /// One client reused for every call avoids building a new connection pool per request.
    /// </summary>
    private static readonly HttpClient _client = new HttpClient();

    public static string DoGetRequest(string url)
    {
        // Blocks the calling thread until the body arrives; a non-success status surfaces as
        // HttpRequestException from GetStringAsync.
        return _client.GetStringAsync(url).GetAwaiter().GetResult();
    }

    /// <summary>
    /// 还原经过URL转义的字符串（如令牌）
    /// </summary>
    public static string UrlDecodeReplace(string value)
    {
        // Null and empty pass through unchanged; a plus sign is not turned into a space, so "%2B"
        // becomes "+" but a literal "+" stays "+".
        return string.IsNullOrEmpty(value) ? value : Uri.UnescapeDataString(value);
    }

    /// <summary>
    /// Unix时间戳（秒）
    /// </summary>
    public static string GetTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
    }
}

public static class HttpHelper
{
    private static readonly HttpClient _client = new HttpClient();

    /// <summary>
    /// 以 application/json 提交 json，返回响应内容
    /// </summary>
    public static async Task<string> PostAsync(string url, string json)
    {
        // A null json sends an empty body.
        using var response = await _client.PostAsync(url, new StringContent(json ?? "", Encoding.UTF8, "application/json"));
        // Non-2xx responses throw here instead of returning the error body to the caller.
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }
}

public static class RandomHandler
{
    /// <summary>
    /// prefix + 00..99，共100个编码
    /// </summary>
    public static string[] GetHundredArray(string prefix)
    {
        // D2 pads to two digits, so prefix "A" yields A00, A01 through A99.
        return Enumerable.Range(0, 100).Select(i => prefix + i.ToString("D2")).ToArray();
    }

    public static string GetRandomString(int length, bool useNum, bool useLow, bool useUpp, bool useSpe, string custom = "")
    {
        // The alphabet is built by concatenation, so a character present twice, such as a digit in
        // custom while useNum is set, is drawn twice as often.
        var chars = custom ?? "";
        if (useNum) chars += "0123456789";
        if (useLow) chars += "abcdefghijklmnopqrstuvwxyz";
        if (useUpp) chars += "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        if (useSpe) chars += "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~";
        return RandomNumberGenerator.GetString(chars, length);
    }

    /// <summary>
    /// length 位数字
    /// </summary>
    public static string RandomCode(int length)
    {
        return RandomNumberGenerator.GetString("0123456789", length);
    }
}

/// <summary>
/// 雪花ID：41位毫秒时间 + 10位机器号(0) + 12位序号
/// </summary>
public static class IdHelper
{
    /// <summary>
    /// Timestamps are milliseconds since this fixed UTC epoch, so they stay positive and fit the 41
    /// time bits for about 69 years.
    /// </summary>
    private static readonly DateTime _epoch = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static readonly object _locker = new object();
    private static long _lastTime;
    private static long _sequence;

    public static string CreateStringSnowflakeId()
    {
        // The lock makes the read, compare and update of _lastTime and _sequence one atomic step
        // across threads.
        lock (_locker)
        {
            var time = (long)(DateTime.UtcNow - _epoch).TotalMilliseconds;
            // Same millisecond or a clock step backwards: stay on _lastTime and take the next
            // sequence number instead of reusing one.
            if (time <= _lastTime)
            {
                // Masks to 12 bits: after 4095 the value wraps to 0 and the time moves one
                // millisecond ahead so IDs keep growing, e.g. _lastTime 1000 with sequence 4095
                // gives time 1001, sequence 0.
                _sequence = (_sequence + 1) & 0xFFF;
                if (_sequence == 0)
                {
                    _lastTime++;
                }
                time = _lastTime;
            }
            else
            {
                _sequence = 0;
            }
            _lastTime = time;
            // Shifting by 22 leaves 12 sequence bits plus 10 machine bits that stay zero; time
            // 1000 with sequence 6 gives 1000 * 4194304 + 6 = 4194304006.
            return ((time << 22) | _sequence).ToString();
        }
    }
}

public static class SecretKeys
{
    /// <summary>
    /// 是否为配置 SecretKeys（逗号分隔）中的密钥
    /// </summary>
    public static bool Contains(string key)
    {
        // Configuration is read on every call; "a, b,,c" splits into a, b and c because blanks are
        // dropped and entries trimmed.
        var keys = (Globals.Configuration["SecretKeys"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        // A null or empty key never matches; matching is exact and case-sensitive.
        return !string.IsNullOrEmpty(key) && keys.Contains(key);
    }
}

public static class EntityHandler
{
    /// <summary>
    /// 把 source 的非空属性值复制到 target 的同名属性
    /// </summary>
    public static void CopyObjToObj<TSource, TTarget>(this TSource source, TTarget target)
    {
        // Only writable public instance properties of the runtime target type are candidates,
        // looked up by name.
        var targetProperties = target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToDictionary(p => p.Name);
        // Indexers are skipped because GetValue without index arguments would throw for them.
        foreach (var property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
        {
            if (!targetProperties.TryGetValue(property.Name, out var targetProperty))
            {
                continue;
            }
            var value = property.GetValue(source);
            // Null source values never overwrite the target, and a value the target property's
            // type cannot hold is skipped instead of throwing.
            if (value != null && targetProperty.PropertyType.IsInstanceOfType(value))
            {
                targetProperty.SetValue(target, value);
            }
        }
    }

    /// <summary>
    /// 对象比较器，列出全部差异；compareChildren 为 true 时比较子对象与集合
    /// </summary>
    public static CompareLogic CreateComparator(bool compareChildren = false)
    {
        // MaxDifferences at int.MaxValue lets the comparison collect every difference instead of
        // stopping early.
        return new CompareLogic(new ComparisonConfig { CompareChildren = compareChildren, MaxDifferences = int.MaxValue });
    }
}

public static class DataTableHandler
{
    /// <summary>
    /// 按列名（忽略大小写）把各行填入 T 的同名属性，空单元格跳过
    /// </summary>
    public static List<T> DataTableToEntityForUpdate<T>(this DataTable table) where T : new()
    {
        var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToList();
        var list = new List<T>();
        foreach (DataRow row in table.Rows)
        {
            var item = new T();
            foreach (DataColumn column in table.Columns)
            {
                // Column names are trimmed and matched case-insensitively, so a column " name "
                // fills property Name.
                var property = properties.FirstOrDefault(p => p.Name.Equals(column.ColumnName.Trim(), StringComparison.OrdinalIgnoreCase));
                var value = row[column];
                // DBNull and empty-text cells are skipped, leaving the property at the value new
                // T() gave it.
                if (property == null || value == DBNull.Value || value.ToString() == "")
                {
                    continue;
                }
                // Nullable properties convert to their underlying type, so an int? property
                // receives an int.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Guid is parsed from text because Convert.ChangeType does not produce Guid; other
                // types convert with invariant culture, so "1.5" reads as one and a half whatever
                // the server locale. A value that cannot convert throws.
                property.SetValue(item, type == typeof(Guid) ? Guid.Parse(value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }
            list.Add(item);
        }
        return list;
    }
}

public static class ObjectExt
{
    /// <summary>
    /// 为空时抛出 Warning(message)，否则返回自身
    /// </summary>
    public static T CheckNotNull<T>(this T value, string message) where T : class
    {
        if (value == null)
        {
            throw new Warning(message);
        }
        return value;
    }

    /// <summary>
    /// 等待时保持当前区域性（.NET 中区域性随执行上下文流动，直接返回任务）
    /// </summary>
    public static Task<T> WithCurrentCulture<T>(this Task<T> task)
    {
        return task;
    }
}
