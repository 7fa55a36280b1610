using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Both fields are nullable, so either one can be missing.
    /// </summary>
    public class AdminUserOutputDto
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid? UserID { get; set; }

        /// <summary>
        /// 用户名称
        /// </summary>
        public string? NickName { get; set; }

    }
}
