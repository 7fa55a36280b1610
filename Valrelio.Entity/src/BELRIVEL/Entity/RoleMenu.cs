using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "Role")]
    public class Role
    {
        [Column(IsPrimaryKey = true)]
        public Guid RoleID { get; set; }
        public string RoleName { get; set; }
        public Guid? DeptID { get; set; }
        public string Remark { get; set; }
        public DateTime? CreateTime { get; set; }

    }

    /// <summary>
    /// 角色与菜单关系表
    /// </summary>
    [Table("RoleMenu")]
    public class RoleMenu
    {
        [Column(IsPrimaryKey = true)]
        public Guid ID { get; set; }
        /// <summary>
        /// 角色ID
        /// </summary>
        public Guid? RoleID { get; set; }

        /// <summary>
        /// 菜单ID
        /// </summary>
        public Guid? MenuID { get; set; }

        /// <summary>
        /// 路由ID
        /// </summary>
        public Guid? RouteID { get; set; }
    }

    /// <summary>
    /// 角色与操作对应关系表
    /// </summary>
    [Table("RoleAction")]
    public class RoleAction
    {        
        [Column(IsPrimaryKey = true)]
        public Guid ID { get; set; }
        /// <summary>
        /// 角色ID
        /// </summary>
        public Guid? RoleID { get; set; }

        /// <summary>
        /// 操作ID
        /// </summary>
        public Guid? ActionID { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }

    /// <summary>
    /// 用户组数据授权表
    /// </summary>
    [Table("DataAuthorize")]
    public class DataAuthorize
    {
        [Column(IsPrimaryKey = true)]
        public Guid AuthorizeID { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public Guid? UserID { get; set; }
        /// <summary>
        /// 被授权数据
        /// </summary>
        public Guid? ViewID { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }

    /// <summary>
    /// 菜单表
    /// </summary>
    [Table("Route")]
    public class Route
    {
        /// <summary>
        /// 路由ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? RouteID { get; set; }

        /// <summary>
        /// 唯一编码
        /// </summary>
        public string RouteCode { get; set; }
        /// <summary>
        /// 路由名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 菜单标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 菜单图表
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// 父菜单编码
        /// </summary>
        public string ParentCode { get; set; }

        /// <summary>
        /// 父菜单ID
        /// </summary>
        public Guid? ParentID { get; set; }

        /// <summary>
        /// 安全等级
        /// </summary>
        public int? Level { get; set; }


        /// <summary>
        /// 路由地址
        /// </summary>
        public string Url { get; set; }
        public string Ref { get; set; }
        /// <summary>
        /// 菜单展开图标
        /// </summary>
        public string ExpendIcon { get; set; }

        public bool? KeepAlive { get; set; } = false;

        /// <summary>
        /// 是否为目录标题
        /// </summary>
        public bool? IsSubheader { get; set; } = false;

        /// <summary>
        /// 是否启用接口缓存 0 否 1 是
        /// </summary>
        public int EnableApiCache { get; set; }

    }
}
