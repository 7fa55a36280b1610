/*
 * Holds a basic user record: an int UserID, email, the company as a nullable Guid id plus name,
 * and a Code string. UserID here is a non-nullable int, whereas CustomIdentity holds its user id
 * as Guid?.
 */
using System;

namespace Valrelio.Entity
{
    public class UserInfoModel
    {
        ///<summary>
        ///UserID
        ///</summary>
        public int UserID { get; set; }
        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// CompanyID
        /// </summary>
        public Guid? CompanyID { get; set; }
        /// <summary>
        /// CompanyName
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// Code
        /// </summary>
        public string Code { get; set; }
    }
}
