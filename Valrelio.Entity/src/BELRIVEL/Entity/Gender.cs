namespace BELRIVEL.Entity;

public enum Gender
{
    /// <summary>
    /// 男
    /// </summary>
    Man = 1,
    /// <summary>
    /// 女
    /// </summary>
    Woman = 2
}
