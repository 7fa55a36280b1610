/*
 * Registers a new user by email and password. It first validates the input and looks for an
 * existing user with the same name on this site. An enabled match is refused. A disabled match
 * gets a fresh verification email and ends with a Warning. Otherwise it saves the company,
 * contact, identity user and referrer record in one transaction, commits, and sends a verification
 * email with a token valid for one day. On any failure it rolls back, logs the request without the
 * password, and rethrows.
 */
using Chloe;
using Valrelio.Entity;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Valrelio.Entity.Enum;
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Security.Claims;
using System.Threading.Tasks;
using TALVARIO.Util;
using TALVARIO.Log;
using TALVARIO.AutoMapper;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using Nest;

namespace Valrelio.Domain
{
    public partial class AccountService : AppServiceBase<User>, IAccountService
    {
        #region 用户注册
        /// <summary>
        /// 用户注册
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<User> Register(RegisterInputDto model)
        {
            string companyCode = "";
            #region 参数判断
            if (string.IsNullOrEmpty(model.UserName))
            {
                throw new Warning(_configData.Validate.txt1);
            }
            if (!Regex.IsMatch(model.UserName, @"^(\w-*\.*)+@(\w-?){1,30}(\.\w{2,})+$"))
            {
                throw new Warning(_configData.Validate.txt3);
            }
            if (string.IsNullOrEmpty(model.Password))
            {
                throw new Warning(_configData.Validate.txt4);
            }
            // Because \s and \S together match every character, this enforces only a length of 8
            // to 20.
            if (!Regex.IsMatch(model.Password, @"^[A-Za-z\d\s\S]{8,20}$"))
            {
                throw new Warning(_configData.WarningMsg.txt12);
            }
            if (string.IsNullOrEmpty(model.CompanyName))
            {
                throw new Warning(_configData.Validate.txt14);
            }
            if (string.IsNullOrEmpty(model.Country))
            {
                throw new Warning(_configData.WarningMsg.txt41);
            }
            // Any row with this name on this site counts, since there is no logical-delete filter.
            // A status other than Enabled or Disabled falls through to a fresh registration.
            var checkUser = await DbContext.Query<User>().FirstOrDefaultAsync(a => a.UserName == model.UserName && a.RegSite == _REGSITE);//没有逻辑删除
            // The token is made up front because both the resend path and the new-user path email
            // and store it; "N" gives 32 hex digits with no hyphens.
            var token = Guid.NewGuid().ToString("N");
            // This runs before the existing-user branch, so it also applies to resends.
            commonService.CheckCompanyBlack(model.CompanyName);//验证是否是垃圾公司
            TemplateMessage tempMsg = null;
            #endregion
            #region logic
            if (checkUser != null)
            {
                if (checkUser.Status == (int)UserStatus.Enabled)
                {
                    throw new Warning(_configData.WarningMsg.txt3); //如果用户存在 且已启用-注册失败
                }
                else if (checkUser.Status == (int)UserStatus.Disabled)
                {
                    // Stays null when the company lookup returns null.
                    companyCode = commonService.GetCompany(checkUser.CompanyID)?.CompanyCode;
                    tempMsg = new TemplateMessage
                    {
                        TemplateCode = "1001",
                        ToAccount = checkUser.UserName,
                        Contact = checkUser.NickName,
                        VerifyCode = token,
                        CompanyCode = companyCode,
                        Password = "-"
                    };
                    commonService.SendMessage(tempMsg);//注册邮件重发-RegVerify
                    AddVerifyInfo(checkUser.UserName, token, DateTime.Now, DateTime.Now.AddDays(1));
                    // Leaving with a Warning stops any new records from being created for a user
                    // who only needs to verify again.
                    throw new Warning("0");
                }
            }
            User user = null;
            Company company = null;
            #region 开启事物
            try
            {
                // The company, contact, user, cart and referrer writes all share this transaction,
                // so a failure at any step undoes them together.
                DbContext.Session.BeginTransaction();
                #region 添加公司、联系人

                var companyInput = model.MapTo<CompanyInputDto>();
                // The assigned salesperson feeds two places: the company gets CustomSalerID and
                // the contact gets ContactSalerID.
                var salerInfo = await commonService.AllotmentSaler(companyInput.CompanyName, companyInput.Country, companyInput.Email);
                companyInput.SalerID = salerInfo.CustomSalerID;
                company = commonService.CheckAndSaveCompany(companyInput);
                companyCode = company.CompanyCode;
                Contact contact = new Contact();
                model.MapTo(contact);
                contact.CompanyID = company.CompanyID;
                contact.SalerID = salerInfo.ContactSalerID;
                contact = commonService.CheckAndSaveContact(contact);
                user = commonService.InitNewUser(contact);
                #endregion
                // A failure here throws inside the try, so the saved company and contact are
                // rolled back.
                IdentityResult identityResult = await _memberAuthenticator.CreateAsync(user, model.Password);//创建用户
                if (!identityResult.Succeeded)
                {
                    throw new Warning(_configData.WarningMsg.txt7);
                }
                //更新购物车信息
                await UpdateShopCart(user.UserName);

                ReferrerRecordDto referrerRecord = new ReferrerRecordDto {
                    Type = (int)ReferrerType.Reg, //注册
                    SourceBillID = contact.CompanyID, //公司ID
                    Remark = null, //数据来源：销售员工号
                    Country = companyInput.Country,
                    CompanyName = companyInput.CompanyName,
                    Email = companyInput.Email,
                    Location = model.Location, 
                    Referrer = model.Referrer
                };
                referrerRecordService.SaveReferrerRecord(referrerRecord);
                // The commit comes before the email. If sending fails afterwards, the catch finds
                // no open transaction, so the data stays, but the request is still logged and the
                // error rethrown.
                DbContext.Session.CommitTransaction();

                tempMsg = new TemplateMessage
                {
                    TemplateCode = "1001",
                    ToAccount = model.UserName,
                    Contact = user.NickName,
                    VerifyCode = token,
                    CompanyCode = companyCode,
                    Password = "-"
                };
                commonService.SendMessage(tempMsg);//注册邮件-RegVerify
                // The token expires one day after it is recorded.
                AddVerifyInfo(user.UserName, token, DateTime.Now, DateTime.Now.AddDays(1));
                return user;
            }
            catch (Exception)
            {
                if (DbContext.Session.IsInTransaction)
                    DbContext.Session.RollbackTransaction();
                var path = HttpContextBase.Current.Request.Path.ToString();
                var bodyJson = JObject.FromObject(model);
                // The password is removed so it never reaches the bad-request log.
                bodyJson.Remove(nameof(model.Password));
                var body = bodyJson.ToString(Formatting.None);
                await AddBadRequest(HttpRouteEnum.Register, path, body, model.Country, model.CompanyName, model.Contact, model.UserName);
                throw;
            }
            finally
            {
                // This runs on success and on failure of the try block. The resend path throws
                // before the try, so it never reaches here.
                DbContext.Session.Dispose();
            }
            #endregion
            #endregion
        }
        #endregion
    }
}
