/*
 * Contract for account operations: a login check that returns the user and a message through out
 * parameters, a password change and an update of account details.
 */
using BELRIVEL.Entity;

namespace BELRIVEL.Domain
{
    public interface IOldAccountService: IAppService
    {
        bool CheckLogin(string userName, string password, out Sys_User user, out string msg);

        void ChangePassword(string userID, string oldPassword, string newPassword);

        /// <summary>
        /// 修改客服账号信息
        /// </summary>
        /// <param name="input"></param>
        void ModifyInfo(AccountModel input);

    }
}
