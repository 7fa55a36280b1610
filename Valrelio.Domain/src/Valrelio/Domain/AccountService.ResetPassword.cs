/*
 * Resets a member's password from a request carrying an email-style user name, a new password with
 * its confirmation, and a token. It validates the input, finds the active user for the current
 * site, and requires a matching verification code that is unused and unexpired. It then resets the
 * password, signs the user in, refreshes login and cart data, and expires every code for that
 * account and site.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Linq;
using System.Security.Claims;
using TALVARIO.Util;
using Valrelio.Entity;
using Chloe;
using Microsoft.AspNetCore.Http;

namespace Valrelio.Domain
{
    public partial class AccountService : AppServiceBase<User>, IAccountService
    {
        public async Task<string> ResetPassword(ResetPwdInputDto resetPwdEx)
        {
            if (string.IsNullOrEmpty(resetPwdEx.UserName))
                throw new Warning(_configData.Validate.txt1);
            // The user name must look like an email address, with a domain label of 1 to 30 word
            // characters or hyphens.
            if (!Regex.IsMatch(resetPwdEx.UserName, @"^(\w-*\.*)+@(\w-?){1,30}(\.\w{2,})+$"))
                throw new Warning(_configData.Validate.txt3);
            if (string.IsNullOrEmpty(resetPwdEx.NewPassword))
                throw new Warning(_configData.Validate.txt6);
            // The class joins \s and \S, so it accepts any character; only the length of 8 to 20
            // is enforced.
            if (!Regex.IsMatch(resetPwdEx.NewPassword, @"^[A-Za-z\d\s\S]{8,20}$"))
                throw new Warning(_configData.WarningMsg.txt16);
            if (string.IsNullOrEmpty(resetPwdEx.ConfirmPassword)) throw new Warning(_configData.WarningMsg.txt18);
            if (!Regex.IsMatch(resetPwdEx.ConfirmPassword, @"^[A-Za-z\d\s\S]{8,20}$")) throw new Warning(_configData.WarningMsg.txt19);
            if (!resetPwdEx.NewPassword.Equals(resetPwdEx.ConfirmPassword)) throw new Warning(_configData.WarningMsg.txt13);

            // Only a user on this site with Status 1 is found.
            var user = DbContext.Query<User>().FirstOrDefault(u => u.UserName == resetPwdEx.UserName && u.RegSite == _REGSITE && u.Status == 1);
            if (user == null)
                throw new Warning(_configData.WarningMsg.txt23);
            var now = DateTime.Now;
            // The code must match the token, be unverified, and not have expired; now is kept for
            // the expiry update below.
            if (DbContext.Query<VerifyInfo>().FirstOrDefault(a => a.UserAccount == resetPwdEx.UserName && a.RegSite == _REGSITE && a.VerifyCode == resetPwdEx.Token && a.InvalidTime >= now && a.VerifyTime == null) == null) throw new Warning(_configData.WarningMsg.txt69);

            var result = _memberAuthenticator.ResetPassword(user, resetPwdEx.NewPassword);
            if (result.Succeeded)
            {
                _memberAuthenticator.SignIn(user, false);
                await UpdataUserAfterLogin(user.UserName);
                await UpdateShopCart(user.UserName);
            }
            // A failed reset throws the first error before the codes are expired, so they remain
            // usable.
            if (!result.Succeeded)
                throw new Warning(result.Errors.First().Description);
            //设置验证码失效
            DbContext.Update<VerifyInfo>(a => a.UserAccount == resetPwdEx.UserName && a.RegSite == _REGSITE, a => new VerifyInfo { InvalidTime = now });
            return "ok";
        }
    }
}
