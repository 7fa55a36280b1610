using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Department create/update payload; a null ParentID or LeaderID is passed through as null.
    /// </summary>
    public class DeptInputDto
    {
        /// <summary>
        /// 部门名
        /// </summary>
        public string DeptName { get; set; }

        /// <summary>
        /// 父ID
        /// </summary>
        public Guid? ParentID { get; set; }

        /// <summary>
        /// 功能类别
        /// </summary>
        public int? FunctionType { get; set; }

        /// <summary>
        /// 部门负责人
        /// </summary>
        public Guid? LeaderID { get; set; }

        /// <summary>
        /// 部门描述
        /// </summary>
        public string Desc { get; set; }
    }
}
