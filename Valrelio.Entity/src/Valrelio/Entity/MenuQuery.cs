using System;

namespace Valrelio.Entity
{
	/// <summary>
	/// 前台菜单分页查询参数
	/// </summary>
	public class MenuQuery : BaseQuery
	{
		/// <summary>
		/// 菜单标题
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// 菜单名称
		/// </summary>
		public string Name { get; set; }

        /// <summary>
        /// 菜单Code
        /// </summary>
        public string MenuCode { get; set; }

        /// <summary>
        /// 菜单层级
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 父菜单
        /// </summary>
        public string ParentCode { get; set; }
    }

    /// <summary>
    /// 路由分页查询参数
    /// </summary>
    public class RouteQuery : BaseQuery
    {
        /// <summary>
        /// 路由ID
        /// </summary>
        public Guid? RouteID { get; set; }

        /// <summary>
        /// 路由标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 路由名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 路由Code
        /// </summary>
        public string RouteCode { get; set; }

        /// <summary>
        /// 路由层级
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 父路由Code
        /// </summary>
        public string ParentCode { get; set; }

        /// <summary>
        /// 父路由ID
        /// </summary>
        public Guid? ParentId { get; set; }
    }
}
