/*
 * Kind of change for each row, stored as 0 to 3, with Insert as the 0 default.
 */
namespace Valrelio.Entity;

public enum SQLAction
{
    Insert = 0,

    Update = 1,

    Delete = 2,

    NoChage = 3
}
