/*
 * Immutable record of a client-reported error; Level defaults to Error.
 */
using Microsoft.Extensions.Logging;
using System;

namespace Valrelio.Entity.Dtos;
public record ClientSideErrorDto(DateTime TimeStamp, string Message, string Exception, string Argument, string RequestUrl, LogLevel Level = LogLevel.Error)
{
}
