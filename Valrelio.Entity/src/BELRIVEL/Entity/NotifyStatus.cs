/*
 * Two-state flag stored as 0 and 1, with 0 as the default.
 */
namespace BELRIVEL.Entity;

public enum NotifyStatus
{
    未通知 = 0,

    已通知 = 1
}
