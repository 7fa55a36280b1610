/*
 * Changes the signed-in user's password. The request is validated first, then the old password is
 * checked against the user's stored record for the current registration site. The authenticator
 * then applies the change, after which the user is signed out and back in and their user and
 * shopping-cart data are refreshed. Each rejection throws a Warning carrying a configured message.
 */
using Chloe.Extension;
using Elasticsearch.Net;
using Valrelio.Entity;
using Microsoft.AspNetCore.Identity;
using Newtonsoft.Json;
using TALVARIO.DB;
using TALVARIO.Util;
using System.Text.RegularExpressions;

namespace Valrelio.Domain;
public partial class AccountService : AppServiceBase<User>, IAccountService
{
    /// <summary>
    /// 修改密码
    /// </summary>
    public async Task<string> ChangePasswordAsync(ChangePwdInputDto model)
    {
        if(model.OldPassword.IsNullOrEmpty())
        {
            throw new Warning(_configData.Validate.txt5);
        }
        if (model.NewPassword.IsNullOrEmpty())
        {
            throw new Warning(_configData.Validate.txt6);
        }
        // The class mixes \s and \S, so it matches any character and this only enforces a length
        // of 8 to 20.
        if (!Regex.IsMatch(model.OldPassword, "^[A-Za-z\\d\\s\\S]{8,20}$"))
        {
            throw new Warning(_configData.WarningMsg.txt15);
        }
        if (!Regex.IsMatch(model.NewPassword, "^[A-Za-z\\d\\s\\S]{8,20}$"))
        {
            throw new Warning(_configData.WarningMsg.txt16);
        }
        if (model.OldPassword==model.NewPassword)
        {
            throw new Warning(_configData.WarningMsg.txt17);
        }
        // This lookup requires Status 1, so a user with any other status gets txt23.
        var Ouser = DbContext.Query<User>().FirstOrDefault(u => u.UserName == _CurrentUser.UserName && u.RegSite == _REGSITE && u.Status == 1);
        if (Ouser == null)
        {
            throw new Warning(_configData.WarningMsg.txt23);
        }
        if (!_memberAuthenticator.CheckPasswordAsync(Ouser, model.OldPassword))
        {
            throw new Warning(_configData.WarningMsg.txt14);
        }
        var flag = await _memberAuthenticator.ChangePasswordAsync(_CurrentUser.UserID, model.OldPassword,model.NewPassword);
        if (flag.Succeeded)
        {
            // The session is re-created after the credential change, this time as a non-persistent
            // sign-in.
            _memberAuthenticator.SignOut(_CurrentUser);
            _memberAuthenticator.SignIn(Ouser, false);
            await UpdataUserAfterLogin(Ouser.UserName);
            await UpdateShopCart(Ouser.UserName);
            return _configData.SuccessMsg.txt17;
        }
        else
        {
            // Only the first error's description is returned to the caller.
            throw new Warning(flag.Errors.ToList()[0].Description);
        }
    }
}
