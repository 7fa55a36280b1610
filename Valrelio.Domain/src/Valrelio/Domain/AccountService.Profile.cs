/*
 * Handles account tasks: resending the activation mail, password recovery mail, reading and saving
 * the signed-in user's profile, logging off, and Google or Facebook login and binding. Both mail
 * methods send a template message and then store the same code through AddVerifyInfo, which
 * ResetPassword later looks up by user, site, code and expiry. VerifyThirdPartToken checks a token
 * with the configured verification service and signs in a member already linked to that
 * third-party ID; when none is linked it returns false, and BindAccount links the ID to a
 * password-checked member. Every sign-in path then calls UpdataUserAfterLogin and UpdateShopCart,
 * in that order.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TALVARIO.Util;
using Valrelio.Entity;

namespace Valrelio.Domain
{
    public partial class AccountService : AppServiceBase<User>, IAccountService
    {
        /// <summary>
        /// One static client is shared by all instances and calls, so connections are reused across
        /// requests.
        /// </summary>
        private static readonly HttpClient thirdPartClient = new HttpClient();

        /// <summary>
        /// 重发注册激活邮件（同注册时未激活用户的重发）
        /// </summary>
        public string ResendEmail(string userName)
        {
            if (string.IsNullOrEmpty(userName))
                throw new Warning(_configData.Validate.txt1);
            var user = _memberAuthenticator.FindByName(userName);
            if (user == null)
                throw new Warning(_configData.WarningMsg.txt10);
            // Only a user whose status is neither 1 nor 2 gets a new mail; statuses 1 and 2 get
            // different warnings.
            if (user.Status == 1)
                throw new Warning(_configData.WarningMsg.txt3);
            if (user.Status == 2)
                throw new Warning(_configData.WarningMsg.txt6);
            // The "N" format gives 32 hex digits without hyphens; the same token is mailed and
            // stored, valid for one day.
            var token = Guid.NewGuid().ToString("N");
            commonService.SendMessage(new TemplateMessage
            {
                TemplateCode = "1001",
                ToAccount = user.UserName,
                Contact = user.NickName,
                VerifyCode = token,
                CompanyCode = commonService.GetCompany(user.CompanyID)?.CompanyCode,
                Password = "-"
            });//注册邮件重发-RegVerify
            AddVerifyInfo(user.UserName, token, DateTime.Now, DateTime.Now.AddDays(1));
            return "ok";
        }

        /// <summary>
        /// 找回密码：发送重置密码邮件（type 1：邮件带链接令牌，其他：邮件带6位验证码），令牌/验证码由ResetPassword校验
        /// </summary>
        public string Retrieve(string userName, int type)
        {
            if (string.IsNullOrEmpty(userName))
                throw new Warning(_configData.Validate.txt1);
            // Only users with status 1 on this registration site are found, the same filter
            // ResetPassword applies.
            var user = DbContext.Query<User>().FirstOrDefault(u => u.UserName == userName && u.RegSite == _REGSITE && u.Status == 1);
            if (user == null)
                throw new Warning(_configData.WarningMsg.txt23);
            // The upper bound of Next is exclusive, so numeric codes run from 100000 to 999999 and
            // always have six digits.
            var code = type == 1 ? Guid.NewGuid().ToString("N") : new Random().Next(100000, 1000000).ToString();
            commonService.SendMessage(new TemplateMessage
            {
                TemplateCode = "1002",
                ToAccount = user.UserName,
                Contact = user.NickName,
                VerifyCode = code
            });//找回密码-ResetPassword
            // Link tokens last one day and numeric codes 30 minutes; for example, a code sent at
            // 10:00 fails ResetPassword's expiry check after 10:30.
            AddVerifyInfo(user.UserName, code, DateTime.Now, type == 1 ? DateTime.Now.AddDays(1) : DateTime.Now.AddMinutes(30));
            return "ok";
        }

        /// <summary>
        /// 当前用户资料及公司
        /// </summary>
        public ProfileOutputDto Profile()
        {
            // The row is read again by the signed-in user's ID, and a missing row throws instead
            // of returning empty data.
            var user = DbContext.Query<User>().FirstOrDefault(u => u.UserID == _CurrentUser.UserID);
            if (user == null)
                throw new Warning(_configData.WarningMsg.txt23);
            // 密码哈希与密文不返回给前台
            user.PasswordHash = null;
            user.Password = null;
            return new ProfileOutputDto
            {
                User = user,
                Company = commonService.GetCompany(user.CompanyID)
            };
        }

        /// <summary>
        /// 保存当前用户的联系资料（昵称、电话、传真、Skype、所在地）
        /// </summary>
        public User SaveUser(User model)
        {
            var user = DbContext.Query<User>().FirstOrDefault(u => u.UserID == _CurrentUser.UserID);
            if (user == null)
                throw new Warning(_configData.WarningMsg.txt23);
            DbContext.TrackEntity(user);
            // Only these five contact fields and UpdateTime are taken from the input; status,
            // password and other fields in model are ignored.
            user.NickName = model.NickName;
            user.Telephone = model.Telephone;
            user.Fax = model.Fax;
            user.Skype = model.Skype;
            user.Location = model.Location;
            user.UpdateTime = DateTime.Now;
            DbContext.Update(user);
            // Cleared after Update, so the stored hash stays in the database and only the returned
            // object lacks it.
            user.PasswordHash = null;
            user.Password = null;
            return user;
        }

        /// <summary>
        /// 退出：清除请求令牌的Redis会话
        /// </summary>
        public void LogOff()
        {
            // The header value is passed on as it is; with no header, nothing is cancelled.
            string token = Request.Headers["Authorization"].ToString();
            if (!string.IsNullOrEmpty(token))
            {
                TokenHandler.CancelAuthAndCache(token);
            }
        }

        /// <summary>
        /// 校验Google/Facebook令牌（Referer 1：google，其他：Facebook）；已绑定的会员直接登入返回true，未绑定返回false（需BindAccount）
        /// </summary>
        public async Task<bool> VerifyThirdPartToken(VerifyTokenInputDto dto)
        {
            if (string.IsNullOrEmpty(dto.Token))
                throw new Warning(_configData.WarningMsg.txt8);
            // Referer 1 maps to "google"; any other value, including 0, maps to "facebook".
            var body = JsonConvert.SerializeObject(new { token = dto.Token, type = dto.Referer == 1 ? "google" : "facebook" });
            var response = await thirdPartClient.PostAsync(Globals.Configuration["ThirdParty:VerifyUrl"], new StringContent(body, Encoding.UTF8, "application/json"));
            if (!response.IsSuccessStatusCode)
                throw new Warning(_configData.WarningMsg.txt9);
            // A missing userId gives null, which the next check rejects.
            var tpUserID = JObject.Parse(await response.Content.ReadAsStringAsync()).Value<string>("userId");
            // 令牌所属的第三方账号须与前台传来的一致
            if (string.IsNullOrEmpty(tpUserID) || tpUserID != dto.TPUserID)
                throw new Warning(_configData.WarningMsg.txt9);
            var user = await _memberAuthenticator.FindByTPUserIDAsync(tpUserID, dto.Referer);
            if (user == null)
                return false;
            if (user.Status == 2)
                throw new Warning(_configData.WarningMsg.txt6);
            _memberAuthenticator.SignIn(user, false);
            await UpdataUserAfterLogin(user.UserName);
            await UpdateShopCart(user.UserName);
            return true;
        }

        /// <summary>
        /// 第三方账号绑定到已有会员（校验密码后绑定并登入）
        /// </summary>
        public async Task<string> BindAccount(BindAccountInputDto dto)
        {
            if (string.IsNullOrEmpty(dto.UserName))
                throw new Warning(_configData.Validate.txt1);
            if (string.IsNullOrEmpty(dto.Password))
                throw new Warning(_configData.Validate.txt4);
            var user = await _memberAuthenticator.FindByNameAsync(dto.UserName);
            if (user == null)
                throw new Warning(_configData.WarningMsg.txt10);
            // Status 0 gets the bare "0" warning, the same value Register throws after resending
            // an activation mail.
            if (user.Status == 0)
                throw new Warning($"0");
            if (user.Status == 2)
                throw new Warning(_configData.WarningMsg.txt6);
            if (!_memberAuthenticator.CheckPasswordAsync(user, dto.Password))
                throw new Warning(_configData.WarningMsg.txt12);
            DbContext.TrackEntity(user);
            // Uses the same Referer mapping as VerifyThirdPartToken: 1 fills GoogleID, anything
            // else FaceBookID.
            if (dto.Referer == 1)
                user.GoogleID = dto.TPUserID;
            else
                user.FaceBookID = dto.TPUserID;
            // The ID is saved before sign-in, so a later VerifyThirdPartToken finds this member
            // through FindByTPUserIDAsync and returns true.
            await DbContext.UpdateAsync(user);
            _memberAuthenticator.SignIn(user, false);
            await UpdataUserAfterLogin(user.UserName);
            await UpdateShopCart(user.UserName);
            return "ok";
        }
    }
}
