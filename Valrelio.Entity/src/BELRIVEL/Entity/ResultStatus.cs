/*
 * Result codes start at 100, so the default value 0 matches no member.
 */
namespace Valrelio.Entity;

public enum ResultStatus
{
    OK = 100,

    Failed = 101,

    NotLogin = 102,

    Unauthorized = 103
}
