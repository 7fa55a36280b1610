using BELRIVEL.Utility;

namespace BELRIVEL.Entity;

public class ServiceToolViewModel
{
    /// <summary>
    /// 信息
    /// </summary>
    public List<SysMessage> SysMessageList { get; set; }

    /// <summary>
    /// 新到产品
    /// </summary>
    public List<NewArrivalOutputDto> NewArrivalList { get; set; }
}
