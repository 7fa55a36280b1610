namespace BELRIVEL.Entity;

public enum UserType
{
    Member = 0,

    SuperAdmin = 1,

    Admin = 2,

    General = 3,

    Finance = 4
}
