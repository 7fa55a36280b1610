namespace BELRIVEL.Entity;

public enum DeviceType
{
    /// <summary>
    /// PC
    /// </summary>
    PC = 1, 

    /// <summary>
    /// MobilePhone
    /// </summary>
    MobilePhone = 3,

    /// <summary>
    /// Tablet
    /// </summary>
    Tablet = 5
}
