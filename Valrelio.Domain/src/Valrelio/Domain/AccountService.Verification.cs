/*
 * Issues and consumes one-time verification codes stored as VerifyInfo rows, keyed by account and
 * this service's registration site. AddVerifyInfo retires earlier codes before inserting a new
 * one. CheckVerificationCode tests a code and can optionally consume it. Verify consumes a code,
 * sets the user's Status to 1 and signs the user in. The two lookups use the same matching rule:
 * same account, site and code, not yet expired, and never used.
 */
using Chloe;
using Chloe.DbExpressions;
using Valrelio.Common;
using Valrelio.Common.Extension;
using Valrelio.Entity;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Threading.Tasks;

using TALVARIO;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Linq.Expressions;
using TALVARIO.Log;
using System.Security.Claims;

namespace Valrelio.Domain
{
    public partial class AccountService : AppServiceBase<User>, IAccountService
    {
        #region Method
        public void AddVerifyInfo(string userAccount, string code, DateTime dateTime, DateTime effectiveTime)
        {
            // Stamps VerifyTime on every earlier row for this account and site, so after the
            // insert only the new code can pass the VerifyTime == null check in the lookups.
            this.DbContext.Update<VerifyInfo>(a => a.UserAccount == userAccount &&
                                                  a.RegSite == this._REGSITE, a => new VerifyInfo()
                                                  {
                                                      VerifyTime = DateTime.Now
                                                  });

            var model = new VerifyInfo()
            {
                VerifyID = Guid.NewGuid(),
                UserAccount = userAccount,
                VerifyCode = code,
                CreateTime = dateTime,
                InvalidTime = effectiveTime,
                RegSite = this._REGSITE
            };
            this.DbContext.Insert(model);
        }
        public bool CheckVerificationCode(string userAccount, string code, bool flag = false)
        {
            bool bflag = true;
            DateTime dateTime = DateTime.Now;
            // A row matches only if its InvalidTime is later than the current time and VerifyTime
            // is still null; the first such row is taken.
            VerifyInfo model = this.DbContext.Query<VerifyInfo>().Where(
                                                   a => a.UserAccount == userAccount && a.RegSite == this._REGSITE
                                                   && a.VerifyCode.Equals(code) && a.InvalidTime > dateTime
                                                   && a.VerifyTime == null).FirstOrDefault();

            if (model == null)
            {
                bflag = false;
            }
            else if(flag)
            {
                this.DbContext.TrackEntity(model);
                model.VerifyTime = dateTime;
                this.DbContext.Update(model);
            }
            return bflag;
        }
        public async Task<string> Verify(string userName,string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                throw new Warning(_configData.WarningMsg.txt8);
            }

            var existsUser = await _memberAuthenticator.FindByNameAsync(userName);
            if (existsUser == null)
            {
                throw new Warning(_configData.WarningMsg.txt10);
            }


            DateTime dateTime = DateTime.Now;
            // Uses the same lookup as CheckVerificationCode, but a miss throws a Warning instead
            // of returning false.
            var model = await this.DbContext.Query<VerifyInfo>().Where(
                                                   a => a.UserAccount == userName && a.RegSite == this._REGSITE
                                                   && a.VerifyCode.Equals(token) && a.InvalidTime > dateTime
                                                   && a.VerifyTime == null).FirstOrDefaultAsync();

            if (model == null)
            {
                throw new Warning(_configData.WarningMsg.txt9);
            }
            // The entity is tracked before VerifyTime is set so that Update writes it, which stops
            // the token from matching again.
            this.DbContext.TrackEntity(model);
            model.VerifyTime = dateTime;
            this.DbContext.Update(model);
            this.DbContext.TrackEntity(existsUser);
            existsUser.Status = 1;
            await this.DbContext.UpdateAsync(existsUser);

            // Sign-in runs only after the code and user updates, and the login follow-ups run
            // after it for the same user name.
            _memberAuthenticator.SignIn(existsUser, false);
            await UpdataUserAfterLogin(userName);
            await UpdateShopCart(userName);

            return "ok";
        }
        #endregion
    }
}
