namespace BELRIVEL.Entity;

public enum SQLAction
{
    Add = 0,

    Update = 1,

    Delete = 2
}
