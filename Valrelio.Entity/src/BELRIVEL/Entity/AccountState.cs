/*
 * Account states are stored as 1, 2 and 3, so default(AccountState), which is 0, matches no
 * member.
 */
namespace BELRIVEL.Entity;

public enum AccountState
{
    Normal = 1,
    Disabled = 2,
    Closed = 3
}
