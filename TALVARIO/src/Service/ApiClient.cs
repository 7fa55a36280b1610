/*
 * Sends JSON requests to endpoints resolved against a base URL that is read from configuration
 * under each client's key. All instances share one static HttpClient, and the EB and Lark clients
 * are created on first access. Every public method goes through SendAsync; the synchronous Get and
 * Post block on the async call, and the typed variants deserialize the response body with
 * Newtonsoft.Json.
 */
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace TALVARIO.Util;

/// <summary>
/// 调用外部 JSON 接口：请求体与应答体均为 JSON，地址相对于配置的根地址
/// （商品目录接口 EBApi:BaseUrl，内部通知接口 LarkApi:BaseUrl）
/// </summary>
public class ApiClient
{
    /// <summary>
    /// A single HttpClient is shared by every client and call so connections are reused.
    /// </summary>
    private static readonly HttpClient _http = new HttpClient();
    private static ApiClient _eb;
    private static ApiClient _lark;

    private readonly string _configKey;

    public ApiClient(string configKey)
    {
        _configKey = configKey;
    }

    /// <summary>
    /// 商品目录接口
    /// </summary>
    public static ApiClient EB => _eb ??= new ApiClient("EBApi:BaseUrl");

    /// <summary>
    /// 内部通知接口
    /// </summary>
    public static ApiClient Lark => _lark ??= new ApiClient("LarkApi:BaseUrl");

    public async Task<TResp> PostAsync<TReq, TResp>(string url, TReq body, bool ensureSuccess = true, bool ignoreNull = false, Dictionary<string, string> headers = null)
    {
        var json = await SendAsync(HttpMethod.Post, url, body, ensureSuccess, ignoreNull, headers);
        // With ensureSuccess false, an error response body is still deserialized as TResp.
        return JsonConvert.DeserializeObject<TResp>(json);
    }

    public async Task PostAsync<TReq>(string url, TReq body)
    {
        await SendAsync(HttpMethod.Post, url, body, true, false, null);
    }

    public async Task PostAsync(string url, object body)
    {
        await SendAsync(HttpMethod.Post, url, body, true, false, null);
    }

    public T Get<T>(string url)
    {
        // Blocks the calling thread until the response arrives; GetAwaiter().GetResult() rethrows
        // the original exception instead of an AggregateException.
        var json = SendAsync(HttpMethod.Get, url, null, true, false, null).GetAwaiter().GetResult();
        return JsonConvert.DeserializeObject<T>(json);
    }

    public TResp Post<TReq, TResp>(string url, TReq body)
    {
        return PostAsync<TReq, TResp>(url, body).GetAwaiter().GetResult();
    }

    /// <summary>
    /// 发送请求，返回应答体；ensureSuccess 为 false 时非成功状态码不抛异常（应答体照常返回），
    /// ignoreNull 为 true 时请求体中的 null 属性不发送
    /// </summary>
    private async Task<string> SendAsync(HttpMethod method, string url, object body, bool ensureSuccess, bool ignoreNull, Dictionary<string, string> headers)
    {
        // The base URL is read on every call. Standard Uri resolution applies: a base ending in
        // /api without a trailing slash, combined with the relative url orders, replaces the api
        // segment, while a trailing slash keeps it.
        using var request = new HttpRequestMessage(method, new Uri(new Uri(Globals.Configuration[_configKey]), url));
        if (body != null)
        {
            // When ignoreNull is true, null-valued properties are left out of the JSON body.
            var settings = new JsonSerializerSettings { NullValueHandling = ignoreNull ? NullValueHandling.Ignore : NullValueHandling.Include };
            request.Content = new StringContent(JsonConvert.SerializeObject(body, settings), Encoding.UTF8, "application/json");
        }
        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        if (headers != null)
        {
            foreach (var header in headers)
            {
                // The boolean result is ignored, so a header that the request header collection
                // does not accept is skipped silently.
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }
        using var response = await _http.SendAsync(request);
        if (ensureSuccess)
        {
            // Throws HttpRequestException for status codes outside 2xx before the body is read.
            response.EnsureSuccessStatusCode();
        }
        return await response.Content.ReadAsStringAsync();
    }
}
