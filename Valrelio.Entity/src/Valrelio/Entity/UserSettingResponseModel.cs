/*
 * Holds user profile settings: UserID, NiceName, email, industry and job function. UserID is
 * nullable here, unlike in UserInfoModel, so a response may omit it and leave it null.
 */
namespace Valrelio.Entity
{
    public class UserSettingResponseModel
    {
        ///<summary>
        ///UserID
        ///</summary>
        public int? UserID { get; set; }

        /// <summary>
        /// NiceName
        /// </summary>
        public string NiceName { get; set; }
        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Industry
        /// </summary>
        public string Industry { get; set; }
        /// <summary>
        /// JobFunction
        /// </summary>
        public string JobFunction { get; set; }
        
    }
}
