
namespace Valrelio.Entity.Dtos.InputDtos
{
    /// <summary>
    /// 收藏夹查询请求Dto
    /// </summary>
    public class UserFavoritesQueryViewModel : BaseQuery
    { }
}
