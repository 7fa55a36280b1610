/*
 * Handles admin sign-in, sign-out and identity lookup. Login checks the account through
 * adminAuthenticator, refuses disabled or inactive accounts, and then signs in with the password.
 * On success it stamps the admin row with IP and time and logs an MD5 hash of the access token
 * with its prefix stripped. LogOff rebuilds that hash from the Authorization header to delete the
 * matching log row, then signs out.
 */
using Valrelio.Entity;
using TALVARIO.Log;
using TALVARIO.Util;
using static TALVARIO.Util.Crypto;
using System.Threading.Tasks;

namespace Valrelio.Domain;

public class AdminService : AppServiceBase<AdminUser>, IAdminService
{
    public AdminAuthenticator adminAuthenticator { get; set; }
    public MemberAuthenticator memberAuthenticator { get; set; }

    public async Task<string> Login(LoginInputDto model)
    {
        if (model == null || string.IsNullOrEmpty(model.UserName) || string.IsNullOrEmpty(model.Password))
        {
            throw new Warning("请重新输入信息");
        }
        // The lookup uses the name passed through ToStringHasNull, while the sign-in below uses
        // the raw name.
        BaseUser entity = (BaseUser)await adminAuthenticator.FindByNameAsync(model.UserName.ToStringHasNull());
        if (entity == null)
        {
            throw new Warning("没有该账号");
        }
        // Status 2 and status 0 are refused with distinct messages before any password check; any
        // other status proceeds to sign-in.
        if (entity.Status == 2)
        {
            throw new Warning("该账号已禁用，请联系管理员");
        }
        if (entity.Status == 0)
        {
            throw new Warning("该账号未激活，请联系管理员");
        }
        // Every result other than Success gets the same wrong name or password message.
        var res = adminAuthenticator.PasswordSignInToken(model.UserName, model.Password, model.RememberMe);
        switch (res.Status)
        {
            case SignInStatus.Success:
                await UpdataAdminUserAfterLogin(model.UserName);
                //记录uniapp登录日志
                string token = res.Identity.AccessToken.Replace("admin-token", "").Trim();
                // Only the token's hash is stored, and LogOff hashes the header token the same way
                // to find this row.
                ChatHubLoginLog ChatHubLoginLog = new ChatHubLoginLog()
                {
                    UserID = res.Identity.UserID.ToString(),
                    UserName = res.Identity.UserName,
                    Token = Encrypt.MD5Crypto(token),
                    IP = HttpContextBase.Current.Connection.RemoteIpAddress.ToString(),
                    State = 1
                };
                DbContext.Insert(ChatHubLoginLog);
                return "登录成功";
            default:
                throw new Warning("用户名或密码不正确");
        }
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    public void LogOff()
    {
        try
        {
            // The token must be stripped and hashed exactly as in Login, or the delete matches no
            // log row.
            string token = Request.Headers["Authorization"].ToString().Replace("admin-token", "").Trim();
            token = Encrypt.MD5Crypto(token);
            DbContext.Delete<ChatHubLoginLog>(x => x.UserID == _CurrentUser.UserID.ToString() && x.Token == token);
            memberAuthenticator.SignOut(_CurrentUser);
        }
        catch (Exception ex)
        {
            // Failures, including a missing current user, are logged and not rethrown, so the
            // caller never sees an error.
            ExLogger.Log($"退出登录失败：\r\n {ex}", null);
        }
    }

    /// <summary>
    /// 管理后台登录成功后，记录登录时间，IP
    /// </summary>
    /// <param name="userName"></param>
    public async Task UpdataAdminUserAfterLogin(string userName)
    {
        var entity = await Query.FirstOrDefaultAsync(a => a.UserName == userName);
        // An unknown user name is skipped without error.
        if (entity != null)
        {
            DbContext.TrackEntity(entity);
            entity.IpAddress = HttpContextBase.Current.Connection.RemoteIpAddress.ToString();
            entity.LastLogInTime = DateTime.Now;
            await DbContext.UpdateAsync(entity);
        }
    }

    public UserIdentity GetIdentity()
    {
        return _CurrentUser;
    }
}
