namespace BELRIVEL.Entity;

/// <summary>
/// 聊天消息状态
/// </summary>
public enum ChatMsgStateEnum
{
    /// <summary>
    /// 未读
    /// </summary>
    UnRead = 0,

    /// <summary>
    /// 已读
    /// </summary>
    Read = 1
}
