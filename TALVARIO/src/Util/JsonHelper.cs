/*
 * Thin wrappers over Json.NET and XmlSerializer plus a text-file reader. Deserialize forwards to
 * ToModel, so both return default(T) for null or whitespace input instead of throwing; FileHelper
 * resolves site paths through HttpContextBase.MapPath.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace TALVARIO.Util;

/// <summary>
/// JSON序列化（Newtonsoft）
/// </summary>
public static class JsonHelper
{
    /// <summary>
    /// 序列化；jsonSettingType 1：忽略空值、日期格式 yyyy-MM-dd HH:mm:ss
    /// </summary>
    public static string Serialize(object obj, int jsonSettingType = 0)
    {
        // Any value other than 1 uses Json.NET defaults.
        if (jsonSettingType == 1)
        {
            return JsonConvert.SerializeObject(obj, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateFormatString = "yyyy-MM-dd HH:mm:ss"
            });
        }
        return JsonConvert.SerializeObject(obj);
    }

    public static string ToJsonString(this object obj)
    {
        return JsonConvert.SerializeObject(obj);
    }

    public static T ToModel<T>(this string json)
    {
        return string.IsNullOrWhiteSpace(json) ? default : JsonConvert.DeserializeObject<T>(json);
    }

    public static T Deserialize<T>(this string json)
    {
        return json.ToModel<T>();
    }
}

public static class FileHelper
{
    /// <summary>
    /// 读取文本文件；isMapPath 为 true 时 path 为站点路径；文件不存在返回空串
    /// </summary>
    public static string GetFileStr(this string path, bool isMapPath)
    {
        if (isMapPath)
        {
            path = HttpContextBase.MapPath(path);
        }
        // A missing file yields an empty string; other read errors still throw.
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }
}

public static class XmlHelper
{
    public static T ReadXmlDeserializeToEntity<T>(string path)
    {
        using var stream = File.OpenRead(path);
        // XmlSerializer throws InvalidOperationException when the document does not match T.
        return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
    }
}
