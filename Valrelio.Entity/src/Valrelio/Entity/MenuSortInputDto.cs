using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Moves a menu identified by its code; Direction is a bare int whose meaning is not given in
    /// this type.
    /// </summary>
    public class MenuSortInputDto
    {
        /// <summary>
        /// 菜单编号
        /// </summary>
        public string MenuCode { get; set; }

        /// <summary>
        /// 移动方向
        /// </summary>
        public int Direction { get; set; }
    }

    /// <summary>
    /// Required only rejects null; it does not reject Guid.Empty, so an all-zero RouteID or
    /// ParentId still passes.
    /// </summary>
    public class RouteSortInputDto
    {
        /// <summary>
        /// 路由ID
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "未获取到RouteID")]
        public Guid? RouteID { get; set; }

        /// <summary>
        /// 父级id
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "未获取到ParentId")]
        public Guid? ParentId { get; set; }

        /// <summary>
        /// 路由编号
        /// </summary>
        public string RouteCode { get; set; }

        /// <summary>
        /// 移动方向
        /// </summary>
        public MenuMoveDirectionEnum Direction { get; set; }
    }
}
