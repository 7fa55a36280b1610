namespace BELRIVEL.Entity;

public enum MarkType
{
    /// <summary>
    /// 文字
    /// </summary>
    Text = 0,

    /// <summary>
    /// 图片
    /// </summary>
    Picture = 1
}
