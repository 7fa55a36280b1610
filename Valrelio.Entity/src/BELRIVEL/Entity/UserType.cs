/*
 * User roles numbered 0 to 8, with Member as the 0 default.
 */
namespace Valrelio.Entity;

public enum UserType
{
    Member = 0,

    SuperAdmin = 1,

    Admin = 2,

    General = 3,

    Finance = 4,

    Expert = 5,

    Saler = 6,

    StoreStaff = 7,

    Employee = 8
}
