namespace Valrelio.Entity;

public enum Language
{
    /// <summary>
    /// 简体中文
    /// </summary>
    Chinese = 0,

    /// <summary>
    /// 英语
    /// </summary>
    English = 1,

    /// <summary>
    /// 俄语
    /// </summary>
    Russian = 2,
    
    /// <summary>
    /// 日语
    /// </summary>
    Japanese = 3,
    
    /// <summary>
    /// 韩语
    /// </summary>
    Korean = 4,

    /// <summary>
    /// 繁体中文
    /// </summary>
    Traditional = 5
}
