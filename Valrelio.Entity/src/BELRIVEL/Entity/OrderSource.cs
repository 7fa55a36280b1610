/*
 * Int-backed order source stored as 1 or 2; the value 0 names no member.
 */
namespace Valrelio.Entity;

public enum OrderSource : int
{
    Online = 1,

    Offline = 2
}
