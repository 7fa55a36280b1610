/*
 * Signs a member in and then updates their records. Login checks the inputs, looks up the user and
 * rejects blocked statuses, then verifies the password. On success it stamps the IP address and
 * login time, copies the session language and currency onto the user, and merges the visitor's
 * anonymous cart into their saved cart. It reads the values _dataAccessor.CartID, _CurrentUser,
 * _Language and _Currency, which this class does not declare. A separate method stamps login
 * details for admin accounts.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TALVARIO.Util;
using static TALVARIO.Util.Crypto;
using Valrelio.Entity;
using TALVARIO.DB;
using Chloe;

namespace Valrelio.Domain
{
    public partial class AccountService : AppServiceBase<User>, IAccountService
    {
        /// <summary>
        /// 成员授权
        /// </summary>
        public MemberAuthenticator _memberAuthenticator { get; set; }

        public CommonService commonService { get; set; }

        public ReferrerRecordService referrerRecordService { get; set; }

        /// <summary>
        /// 登入
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<string> Login(LoginInputDto model)
        {
            if (string.IsNullOrEmpty(model.UserName))
            {
                throw new Warning(_configData.Validate.txt1);
            }

            if (string.IsNullOrEmpty(model.Password))
            {
                throw new Warning(_configData.Validate.txt4);
            }

            User userInfo = await _memberAuthenticator.FindByNameAsync(model.UserName.ToStringHasNull());
            if (userInfo == null)
            {
                throw new Warning(_configData.WarningMsg.txt10);
            }

            // Status 0 and status 2 are both rejected before any password check, so a blocked
            // account never reaches PasswordSignIn.
            if (userInfo.Status == 0)
            {
                throw new Warning($"0");
            }

            if (userInfo.Status == 2)
            {
                throw new Warning(_configData.WarningMsg.txt6);
            }

            SignInStatus signInStatus = _memberAuthenticator.PasswordSignIn(model.UserName, model.Password, model.RememberMe);
            // Any result other than Success, Failure included, ends in the same warning.
            switch (signInStatus)
            {
                case SignInStatus.Success:

                    // Both updates run after sign-in has already succeeded, so an exception from
                    // either one leaves Login with an error instead of returning "ok".
                    await UpdataUserAfterLogin(model.UserName); //登入後更新
                    await UpdateShopCart(model.UserName);

                    return "ok";
                case SignInStatus.Failure:
                default:
                    throw new Warning(_configData.WarningMsg.txt12);
            }
        }

        /// <summary>
        /// 更新购物车
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public async Task UpdateShopCart(string userName)
        {
            var userInfo = await _memberAuthenticator.FindByNameAsync(userName);
            // Carts are merged only when the request carries a non-empty cart ID.
            if (userInfo != null && _dataAccessor.CartID.ToGuid() != Guid.Empty)
            {
                var cartId = _dataAccessor.CartID;
                // One query loads both the anonymous rows for this cart ID and the rows the user
                // already owns, limited to Status 1.
                var shopCart = DbContext.Query<ShopCart>().Where(a => (a.CartID == cartId || a.CreatorID == userInfo.UserID) && a.Status == 1).ToList();
                var loginUserCart = shopCart.Where(a => a.CartID == cartId && !a.CreatorID.HasValue).ToList();
                var shopCartList = shopCart.Where(a => a.CreatorID == userInfo.UserID);
                // For example, an anonymous row for product P with quantity 2 and a saved row for
                // P with quantity 3 leave a single row with quantity 5 that the user owns. The
                // saved row is deleted. If there are no anonymous rows, nothing changes.
                if (loginUserCart.Any())
                {
                    loginUserCart.ForEach(a =>
                    {
                        // The row is tracked before its fields change, so the later Update has the
                        // loaded values to compare against.
                        DbContext.TrackEntity(a);
                        // Only the first saved row for the same product is folded in.
                        var shopc = shopCartList.FirstOrDefault(u => u.ProductID == a.ProductID);
                        if (shopc != null)
                        {
                            a.CartQty += shopc.CartQty;
                            DbContext.Delete(shopc);
                        }
                        a.CreatorID = userInfo.UserID;
                        a.CreateAccount = userInfo.UserName;
                        DbContext.Update(a);
                    });
                }
            }
        }

        /// <summary>
        /// 登入后更新登入时间,Ip
        /// </summary>
        /// <param name="userName"></param>
        public async Task UpdataUserAfterLogin(string userName)
        {
            var userInfo = await _memberAuthenticator.FindByNameAsync(userName);
            if (userInfo != null)
            {
                DbContext.TrackEntity(userInfo);
                userInfo.IpAddress = HttpContextBase.HostAddress;
                userInfo.LastLogInTime = DateTime.Now;
                await DbContext.UpdateAsync(userInfo);

                // No company ID is passed.
                commonService.CheckAndSetSalesOfCompany(userInfo, default(Guid?));
                // This reads _CurrentUser rather than userName, so it has an effect only when the
                // current user is already set.
                await UpdataUserDefaultLanguageAndCurrency();
            }
        }


        /// <summary>
        /// 更新管理员登入信息
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public async Task UpdataAdminUserAfterLogin(string userName)
        {
            // Admins are matched by exact user name. There is no status check, and an unknown name
            // does nothing.
            var userInfo = await DbContext.Query<AdminUser>().FirstOrDefaultAsync(a => a.UserName == userName);
            if (userInfo != null)
            {
                DbContext.TrackEntity(userInfo);
                userInfo.IpAddress = HttpContextBase.HostAddress;
                userInfo.LastLogInTime = DateTime.Now;
                await DbContext.UpdateAsync(userInfo);
            }
        }

        /// <summary>
        /// 用户登入后更新默认语言覆盖前台的语言和货币
        /// </summary>
        /// <returns></returns>
        public async Task UpdataUserDefaultLanguageAndCurrency()
        {
            if (_CurrentUser != null)
            {
                var userid = _CurrentUser.UserID;
                if (userid.ToGuid() != Guid.Empty)
                {
                    // This runs as one UPDATE. Each column keeps its stored value unless the
                    // session value is non-empty and different. For example, stored "en" with an
                    // empty session value stays "en".
                    await DbContext.UpdateAsync<User>(a => a.UserID == userid, a => new User()
                    {
                        Language = !string.IsNullOrEmpty(_Language) && a.Language != _Language ? _Language : a.Language,
                        Currency = !string.IsNullOrEmpty(_Currency) && a.Currency != _Currency ? _Currency : a.Currency
                    });
                }
            }
        }

        /// <summary>
        /// This hides the base method and returns _CurrentUser, or null when it is not set.
        /// </summary>
        public new UserIdentity GetIdentity()
        {
            if (_CurrentUser != null)
            {
                return _CurrentUser;
            }
            return null;
        }
    }
}
