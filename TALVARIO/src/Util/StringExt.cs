/*
 * Extension helpers that turn loosely typed values into Guids, numbers, dates, booleans, strings
 * and enums, plus small string cleanups, slug building, query-string binding and predicate
 * combining. The object converters check for null and for the input's own type first, then parse
 * its text. A null therefore yields the type's empty value (Guid.Empty, 0, DateTime.MinValue or
 * ""), and unparsable strings mostly give the same. ToStandName runs Standardization.GetStand and
 * then GetTrim. And and Or in ExpressionExtension share one Combine that rewires the right lambda
 * onto the left lambda's parameter.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;

namespace TALVARIO.Util;

/// <summary>
/// 字符串与基础类型的转换扩展
/// </summary>
public static class StringExt
{
    public static bool IsEmpty(this string value)
    {
        // Whitespace-only text counts as empty here, unlike IsNullOrEmpty, which treats "  " as
        // having a value.
        return string.IsNullOrWhiteSpace(value);
    }

    public static bool IsEmpty(this Guid? value)
    {
        return value == null || value.Value == Guid.Empty;
    }

    public static bool IsEmpty(this Guid value)
    {
        return value == Guid.Empty;
    }

    public static bool IsNotEmpty(this string value)
    {
        return !string.IsNullOrWhiteSpace(value);
    }

    public static bool IsNullOrEmpty(this string value)
    {
        return string.IsNullOrEmpty(value);
    }

    public static bool IsNullOrEmpty<T>(this ICollection<T> list)
    {
        return list == null || list.Count == 0;
    }

    /// <summary>
    /// The overload is picked by static type, so a string held in an object variable counts as
    /// empty only when it is null.
    /// </summary>
    public static bool IsNullOrEmpty(this object value)
    {
        return value == null;
    }

    public static bool IsNotNullOrEmpty(this string value)
    {
        return !string.IsNullOrEmpty(value);
    }

    public static bool IsNullOrWhiteSpace(this string value)
    {
        return string.IsNullOrWhiteSpace(value);
    }

    public static bool HasNoValue(this string value)
    {
        return string.IsNullOrWhiteSpace(value);
    }

    /// <summary>
    /// 为空时抛出 Warning
    /// </summary>
    public static void NotNullOrEmpty(this string value)
    {
        // Only null and "" fail; whitespace-only text passes this guard.
        if (string.IsNullOrEmpty(value))
        {
            throw new Warning("参数不能为空");
        }
    }

    public static bool IsGuidEmpty(this Guid? value)
    {
        return value == null || value.Value == Guid.Empty;
    }

    public static bool IsListEmpty<T>(this IEnumerable<T> list)
    {
        // Any() stops at the first element, so a lazy sequence is only started, not fully
        // enumerated.
        return list == null || !list.Any();
    }

    /// <summary>
    /// Guid、Guid字符串转Guid；整数按其值构造；无效时为 Guid.Empty
    /// </summary>
    public static Guid ToGuid(this object value)
    {
        switch (value)
        {
            case Guid guid:
                return guid;
            // An int fills only the first 32-bit field: 5 gives
            // 00000005-0000-0000-0000-000000000000, and 0 gives Guid.Empty.
            case int number:
                return new Guid(number, 0, 0, new byte[8]);
            // A Guid? without a value boxes to null and lands here, so nullable ids can be passed
            // straight in.
            case null:
                return Guid.Empty;
            default:
                return Guid.TryParse(value.ToString(), out var result) ? result : Guid.Empty;
        }
    }

    public static int ToInt32(this object value)
    {
        if (value == null)
        {
            return 0;
        }
        if (value is string text)
        {
            // The integer parse runs first, then an invariant-culture decimal parse whose fraction
            // is cut toward zero. "12.7" gives 12, "-3.9" gives -3 and "1,000" gives 1000, while
            // unparsable text gives 0. A decimal outside int range throws OverflowException on the
            // cast.
            return int.TryParse(text, out var number) ? number : decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var dec) ? (int)dec : 0;
        }
        // Non-strings go through Convert.ToInt32, which throws for types it cannot convert and
        // rounds doubles to even (2.5 gives 2), unlike the truncation used for strings.
        return Convert.ToInt32(value);
    }

    public static int ToInt(this object value)
    {
        return value.ToInt32();
    }

    public static decimal ToDecimal(this object value)
    {
        if (value == null)
        {
            return 0m;
        }
        if (value is string text)
        {
            // Parsing uses the invariant culture, so "1,234.50" gives 1234.50 while a comma
            // decimal such as "1,5" is read as 15.
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var number) ? number : 0m;
        }
        return Convert.ToDecimal(value);
    }

    public static bool ToBooleanHasNull(this object value)
    {
        switch (value)
        {
            case bool b:
                return b;
            case null:
                return false;
            default:
                var text = value.ToString().Trim();
                // Only a bool, or the text "1" or "true" in any case after trimming, gives true;
                // "yes", "0" and null give false.
                return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
    }

    public static string ToStringHasNull(this object value)
    {
        return value == null ? "" : value.ToString();
    }

    public static DateTime ToDateTime(this object value)
    {
        switch (value)
        {
            case DateTime time:
                return time;
            case null:
                return DateTime.MinValue;
            default:
                // Text is parsed with the current culture, so the same string can give different
                // dates under different settings; failure yields DateTime.MinValue.
                return DateTime.TryParse(value.ToString(), out var result) ? result : DateTime.MinValue;
        }
    }

    public static decimal ToRound(this decimal value, int digits = 2)
    {
        // Midpoints round away from zero, not to even: 2.345 gives 2.35 and -2.345 gives -2.35.
        return Math.Round(value, digits, MidpointRounding.AwayFromZero);
    }

    public static decimal? ToRound(this decimal? value, int digits = 2)
    {
        return value?.ToRound(digits);
    }

    /// <summary>
    /// 金额输出为固定小数位的字符串，如 12.3 → "12.30"
    /// </summary>
    public static string OutPutPA(this decimal value, int digits)
    {
        // The value is rounded away from zero before "F" pads it: 1.005 with 2 digits prints
        // "1.01", and 7 prints "7.00". The invariant culture keeps "." as the separator.
        return value.ToRound(digits).ToString("F" + digits, CultureInfo.InvariantCulture);
    }

    public static string ToStandName(this string value)
    {
        return Standardization.ToStandName(value);
    }

    public static bool EqualsIgnoreCase(this string value, string other)
    {
        return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
    }

    public static string TrimSafe(this string value)
    {
        return value?.Trim();
    }

    /// <summary>
    /// 取前 length 个字符
    /// </summary>
    public static string SubStr(this string value, int length)
    {
        if (value == null)
        {
            return "";
        }
        // Null gives "" rather than null; a length at or above the string's length returns the
        // string itself.
        return value.Length <= length ? value : value.Substring(0, length);
    }

    /// <summary>
    /// 去掉邮箱的 @ 及之后部分
    /// </summary>
    public static string RemoveMailSuffix(this string value)
    {
        if (value == null)
        {
            return null;
        }
        var index = value.IndexOf('@');
        // The cut falls at the first '@', so "a@b@c" gives "a"; text without one comes back whole.
        return index < 0 ? value : value.Substring(0, index);
    }

    public static bool IsEmail(this string value)
    {
        return value != null && Regex.IsMatch(value.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    public static string RemoveIgnoreCase(this string value, params string[] parts)
    {
        if (value == null)
        {
            return null;
        }
        foreach (var part in parts)
        {
            // Each part is escaped and so removed as literal text, case-insensitively. The parts
            // are applied in order, each to the result of the previous removal.
            value = Regex.Replace(value, Regex.Escape(part), "", RegexOptions.IgnoreCase);
        }
        return value;
    }

    public static string UrlEncode(this string value)
    {
        return HttpUtility.UrlEncode(value);
    }

    /// <summary>
    /// 只保留字母数字并转小写，用于忽略符号的比较
    /// </summary>
    public static string NoSymbolLower(this string value)
    {
        // Null is treated as "", and every character outside ASCII letters and digits is dropped,
        // including accented letters: "AB-12_é" gives "ab12".
        return Regex.Replace(value ?? "", "[^A-Za-z0-9]", "").ToLowerInvariant();
    }

    /// <summary>
    /// 把 a=1&amp;b=2 形式的查询串填入 T 的同名属性（忽略大小写）
    /// </summary>
    public static T UriQueryToInstance<T>(this string query) where T : new()
    {
        var result = new T();
        var values = HttpUtility.ParseQueryString(query ?? "");
        // Only public, writable instance properties are filled; query keys with no matching
        // property are ignored.
        foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
        {
            // The first key that matches, ignoring case, is used; the null check skips values
            // given without a name, as in "a&b=1".
            var key = values.AllKeys.FirstOrDefault(k => k != null && k.Equals(property.Name, StringComparison.OrdinalIgnoreCase));
            if (key == null)
            {
                continue;
            }
            // A nullable property is converted to its underlying type, so "5" fills an int? with
            // 5.
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // Convert.ChangeType throws for empty text, for a repeated key (read back
            // comma-joined, as "1,2") and for targets it cannot convert to, such as Guid or an
            // enum.
            property.SetValue(result, type == typeof(string) ? values[key] : Convert.ChangeType(values[key], type, CultureInfo.InvariantCulture));
        }
        return result;
    }
}

/// <summary>
/// 标准名称：URL友好的名称，小写，非字母数字变为 "-"
/// </summary>
public static class Standardization
{
    public static string ToStandName(string value)
    {
        // Example: "Hello, World!" becomes "hello--world-" after GetStand and "hello-world" after
        // GetTrim.
        return GetTrim(GetStand(value));
    }

    /// <summary>
    /// 转小写，每个非字母数字字符替换为 "-"
    /// </summary>
    public static string GetStand(this string value)
    {
        // Lower-casing comes first so upper-case ASCII letters survive the [^a-z0-9] test; every
        // other character, non-ASCII letters included, becomes one "-".
        return Regex.Replace((value ?? "").ToLowerInvariant(), "[^a-z0-9]", "-");
    }

    /// <summary>
    /// 合并连续的 "-"，并去掉首尾的 "-"
    /// </summary>
    public static string GetTrim(this string value)
    {
        return Regex.Replace(value ?? "", "-+", "-").Trim('-');
    }
}

public static class StringExtension
{
    /// <summary>
    /// 前缀 + 至少4位的序号，如 ("QP20240101", 5) → QP202401010005
    /// </summary>
    public static string PrefixSerialNo(this long no, string prefix)
    {
        // "D4" pads with zeros to four digits but never cuts: 5 gives "0005", 12345 gives "12345"
        // and -5 gives "-0005".
        return prefix + no.ToString("D4");
    }
}

public static class EnumExtension
{
    public static int ToInt(this Enum value)
    {
        // Convert.ToInt32 throws OverflowException when the enum's underlying value is beyond int
        // range.
        return Convert.ToInt32(value);
    }

    public static int ToInt<TEnum>(this TEnum? value) where TEnum : struct, Enum
    {
        return value.HasValue ? Convert.ToInt32(value.Value) : 0;
    }

    /// <summary>
    /// 枚举项的 [Description]，没有时为名称
    /// </summary>
    public static string Description(this Enum value)
    {
        var name = value.ToString();
        var field = value.GetType().GetField(name);
        // A combined flags value or an undefined number has no field of that name, so its ToString
        // text, for example "99", is returned.
        return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? name;
    }

    public static TEnum IntToEnum<TEnum>(this int value) where TEnum : struct, Enum
    {
        // The number is not checked against defined members, so an undefined int yields an enum
        // holding that raw value; the int? overload maps null to the value 0.
        return (TEnum)Enum.ToObject(typeof(TEnum), value);
    }

    public static TEnum IntToEnum<TEnum>(this int? value) where TEnum : struct, Enum
    {
        return (value ?? 0).IntToEnum<TEnum>();
    }
}

public static class IEnumerableExtension
{
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
        {
            // Runs at once over the whole sequence; callers holding a List<T> get List's own
            // ForEach instead, since instance methods win over extensions.
            action(item);
        }
    }
}

public static class EnumerableEx
{
}

public static class TEntityExt
{
}

/// <summary>
/// 组合条件表达式（共用左侧表达式的参数）
/// </summary>
public static class ExpressionExtension
{
    public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
    {
        return Combine(left, right, Expression.AndAlso);
    }

    public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
    {
        return Combine(left, right, Expression.OrElse);
    }

    private static Expression<Func<T, bool>> Combine<T>(Expression<Func<T, bool>> left, Expression<Func<T, bool>> right, Func<Expression, Expression, BinaryExpression> merge)
    {
        // The result keeps the left lambda's parameter, and the right body has its own parameter
        // swapped for it, because a lambda body may only use parameters that lambda declares.
        var parameter = left.Parameters[0];
        var rightBody = new ParameterReplacer(right.Parameters[0], parameter).Visit(right.Body);
        return Expression.Lambda<Func<T, bool>>(merge(left.Body, rightBody), parameter);
    }

    private class ParameterReplacer : ExpressionVisitor
    {
        private readonly ParameterExpression _from;
        private readonly ParameterExpression _to;

        public ParameterReplacer(ParameterExpression from, ParameterExpression to)
        {
            _from = from;
            _to = to;
        }

        protected override Expression VisitParameter(ParameterExpression node)
        {
            // Parameters are compared by reference, so only the right lambda's own parameter is
            // replaced; the parameters of nested lambdas in the body stay as they are.
            return node == _from ? _to : node;
        }
    }
}
