/*
 * Exception types carrying user-facing text or an HTTP status code; NotFoundException fixes the
 * code at 404.
 */
using System.Net;

namespace TALVARIO.Util;

/// <summary>
/// 业务警告：提示给用户的异常
/// </summary>
public class Warning : Exception
{
    public string Title { get; }

    public Warning(string message) : base(message) { }

    /// <summary>
    /// Title is set only through this constructor and stays null otherwise.
    /// </summary>
    public Warning(string message, string title) : base(message)
    {
        Title = title;
    }
}

public class InvalidInputException : Exception
{
    public InvalidInputException(string message) : base(message) { }
}

public class HttpException : Exception
{
    public int StatusCode { get; }

    public HttpException(int statusCode, string message) : base(message)
    {
        StatusCode = statusCode;
    }

    /// <summary>
    /// The enum overload casts to the numeric status, so HttpStatusCode.BadRequest becomes 400.
    /// </summary>
    public HttpException(HttpStatusCode statusCode, string message) : this((int)statusCode, message) { }
}

public class NotFoundException : HttpException
{
    public NotFoundException() : base(404, "Not Found") { }
}
