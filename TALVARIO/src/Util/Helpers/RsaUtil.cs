/*
 * Signs text with the configured PEM private key and checks signatures with the configured PEM
 * public key, both over UTF-8 bytes with SHA-256 and PKCS#1 v1.5 padding; each call creates a new
 * RSA object and imports the key again.
 */
using System.Security.Cryptography;
using System.Text;

namespace TALVARIO.Util.Helpers;

/// <summary>
/// RSA签名（SHA256，PKCS#1），密钥为PEM，取配置 Rsa:PrivateKey / Rsa:PublicKey
/// </summary>
public static class RsaUtil
{
    public static string Sign(string data)
    {
        using var rsa = RSA.Create();
        rsa.ImportFromPem(Globals.Configuration["Rsa:PrivateKey"]);
        return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(data), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
    }

    /// <summary>
    /// 校验 sign 是否为 data 的签名
    /// </summary>
    public static bool Verify(string sign, string data)
    {
        // Base64 of n characters decodes to at most 3n/4 bytes, plus slack: a 344-character
        // signature gets a 261-byte buffer and decodes to 256 bytes.
        var signature = new byte[(sign?.Length ?? 0) * 3 / 4 + 3];
        // Malformed Base64 returns false instead of throwing.
        if (sign == null || !Convert.TryFromBase64String(sign, signature, out var length))
        {
            return false;
        }
        using var rsa = RSA.Create();
        rsa.ImportFromPem(Globals.Configuration["Rsa:PublicKey"]);
        return rsa.VerifyData(Encoding.UTF8.GetBytes(data), signature.AsSpan(0, length), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    }
}
