/*
 * Password hashing and checking, plus AES encryption, MD5 and Base64 helpers and signed access
 * tokens. HashPassword and Crypto.Verify share the same constants and byte layout, so changing
 * SaltSize, KeySize, Iterations or Version makes existing stored hashes fail verification;
 * PasswordHasher is the public entry to Verify. TokenHelper.Encode and Decode share Sign, which
 * reads the HMAC key from configuration on each call.
 */
using System.Buffers.Text;
using System.Security.Cryptography;
using System.Text;

namespace TALVARIO.Util;

/// <summary>
/// 密码散列：PBKDF2-SHA256，随机盐
/// </summary>
public static class Crypto
{
    private const int SaltSize = 16;
    private const int KeySize = 32;
    private const int Iterations = 100000;
    /// <summary>
    /// Leading format byte; Verify rejects any stored hash whose first byte differs.
    /// </summary>
    private const byte Version = 1;

    public enum PasswordVerificationResult
    {
        Failed,
        Success
    }

    /// <summary>
    /// 返回 base64( 版本[1] + 盐[16] + 散列[32] )
    /// </summary>
    public static string HashPassword(string password)
    {
        var salt = RandomNumberGenerator.GetBytes(SaltSize);
        // A null password hashes as an empty string.
        var key = Rfc2898DeriveBytes.Pbkdf2(password ?? "", salt, Iterations, HashAlgorithmName.SHA256, KeySize);
        // 1 + 16 + 32 = 49 bytes, which Base64 renders as 68 characters.
        return Convert.ToBase64String(new[] { Version }.Concat(salt).Concat(key).ToArray());
    }

    internal static PasswordVerificationResult Verify(string hashedPassword, string password)
    {
        if (string.IsNullOrEmpty(hashedPassword) || password == null)
        {
            return PasswordVerificationResult.Failed;
        }
        // The buffer has exactly the expected length, so input that decodes to more bytes fails
        // TryFromBase64String and shorter input fails the length check.
        var bytes = new byte[1 + SaltSize + KeySize];
        if (!Convert.TryFromBase64String(hashedPassword, bytes, out var length) || length != bytes.Length || bytes[0] != Version)
        {
            return PasswordVerificationResult.Failed;
        }
        var key = Rfc2898DeriveBytes.Pbkdf2(password, bytes.AsSpan(1, SaltSize), Iterations, HashAlgorithmName.SHA256, KeySize);
        // Fixed-time comparison takes the same time wherever the bytes first differ.
        return CryptographicOperations.FixedTimeEquals(key, bytes.AsSpan(1 + SaltSize)) ? PasswordVerificationResult.Success : PasswordVerificationResult.Failed;
    }
}

public static class PasswordHasher
{
    /// <summary>
    /// 用散列中的盐重新计算并比较
    /// </summary>
    public static Crypto.PasswordVerificationResult VerifyHashedPassword(string hashedPassword, string password)
    {
        return Crypto.Verify(hashedPassword, password);
    }
}

/// <summary>
/// AES加密，密钥为16个字符
/// </summary>
public class CryptoHelper
{
    private readonly byte[] _key;

    public CryptoHelper(string key)
    {
        _key = new byte[16];
        // Key text is cut or zero-padded to 16 UTF-8 bytes, giving AES-128: "abc" fills 3 bytes
        // and leaves 13 zero, and a 20-byte key keeps its first 16.
        Encoding.UTF8.GetBytes(key).AsSpan(0, Math.Min(16, Encoding.UTF8.GetByteCount(key))).CopyTo(_key);
    }

    public string Encrypt(string text)
    {
        using var aes = Aes.Create();
        aes.Key = _key;
        // EncryptCbc uses PKCS7 padding by default, so output grows to a multiple of 16 bytes,
        // adding a full block when the input is already aligned.
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text ?? ""), _key));
    }
}

public static class Md5Handler
{
    public static string MD5(string text, string charset)
    {
        // Encoding.GetEncoding throws for an unknown charset name; the digest is returned as 32
        // lowercase hex characters.
        return Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(Encoding.GetEncoding(charset).GetBytes(text)));
    }
}

public static class Encrypt
{
    public static string MD5Crypto(string text)
    {
        return Md5Handler.MD5(text, "UTF-8");
    }
}

public static class Base64Handler
{
    public static string Base64Decode(string text)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(text));
    }
}

/// <summary>
/// 访问令牌：base64url("用户ID|过期时间Ticks|随机码") + "." + HMAC-SHA256签名，密钥取配置 Token:Key
/// </summary>
public static class TokenHelper
{
    private static byte[] Sign(string payload)
    {
        // The key is read on each call, so a token signed under one Token:Key value fails Decode
        // once the value changes.
        var key = Encoding.UTF8.GetBytes(Globals.Configuration?["Token:Key"] ?? "");
        return HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(payload));
    }

    public static string Encode(Guid? userId, DateTime expire, string random)
    {
        // A null userId formats as an empty first field; a random containing '|' yields four
        // fields, which Decode rejects.
        var payload = Base64Url.EncodeToString(Encoding.UTF8.GetBytes($"{userId}|{expire.Ticks}|{random}"));
        return payload + "." + Base64Url.EncodeToString(Sign(payload));
    }

    /// <summary>
    /// 解析令牌；签名不符或格式错误时返回已过期（DateTime.MinValue）
    /// </summary>
    public static (string userGuid, DateTime tokenExpiredDate, string random) Decode(string token)
    {
        var invalid = ("", DateTime.MinValue, "");
        var parts = (token ?? "").Split('.');
        // Exactly one dot is required, and both halves must be valid base64url before anything is
        // decoded.
        if (parts.Length != 2 || !Base64Url.IsValid(parts[0]) || !Base64Url.IsValid(parts[1]))
        {
            return invalid;
        }
        // The signature is checked before the payload is decoded, so an altered payload is never
        // parsed.
        if (!CryptographicOperations.FixedTimeEquals(Sign(parts[0]), Base64Url.DecodeFromChars(parts[1])))
        {
            return invalid;
        }
        var fields = Encoding.UTF8.GetString(Base64Url.DecodeFromChars(parts[0])).Split('|');
        // Requiring three fields and ticks inside DateTime's range means new DateTime below cannot
        // throw.
        if (fields.Length != 3 || !long.TryParse(fields[1], out var ticks) || ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks)
        {
            return invalid;
        }
        // The expiry comes back with DateTimeKind.Unspecified because only ticks are stored.
        return (fields[0], new DateTime(ticks), fields[2]);
    }
}
