/*
 * Shared helpers used by the other services. They cover ids, country lookups and currency
 * conversion from ExchangeRate rows, which come from the Redis cache or the table. They also cover
 * promotion discounts and handling charges, whose USD amounts are converted to the session
 * currency, and tiered prices built from price slots and PriceFormula rows. Company, contact and
 * member setup goes together with salesperson assignment, and each change of a company's
 * salesperson is followed by recounting that salesperson's customers. Mail is built from
 * MessageTemplate rows and sent over SMTP with a Mailbox account. The remaining helpers save
 * uploaded files under site paths. All of them share DbContext and the session language, currency,
 * site and user from the base class.
 */
using Chloe;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using Valrelio.Entity;

namespace Valrelio.Domain
{
    /// <summary>
    /// 公共服务：国家、汇率、手续费、价格梯度、企业/联系人/用户初始化、销售分配、消息发送、上传
    /// </summary>
    public class CommonService : AppServiceBase
    {
        /// <summary>
        /// Set from outside, like the properties below. addressService backs the address wrappers,
        /// dictService supplies the HandlingCharge lines, and the two authenticators look up admin
        /// and member users by id.
        /// </summary>
        public AddressService addressService { get; set; }

        public DictService dictService { get; set; }

        public AdminAuthenticator adminAuthenticator { get; set; }

        public MemberAuthenticator memberAuthenticator { get; set; }

        #region 标识
        /// <summary>
        /// 新标识(32位)
        /// </summary>
        public string GetGUID()
        {
            // The "N" format gives 32 hex digits without hyphens.
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 会话标识：IP、浏览器代理与时间的MD5
        /// </summary>
        public string GetSID()
        {
            // A fresh Guid is part of the hashed input, so two calls from the same IP and user
            // agent in the same millisecond still give different ids.
            return Md5Handler.MD5(IPHelper.GetTrueIP() + UserAgent + DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff") + Guid.NewGuid().ToString("N"), "UTF-8");
        }

        /// <summary>
        /// 当前语言对应的站点地址，例如 https://www.storefront.example/
        /// </summary>
        public string GetDomain()
        {
            // Constant.DomainLangMaps is keyed by host with the language as value. The first host
            // for the session language is used, and if there is none, the first entry in the map.
            var host = Constant.DomainLangMaps.FirstOrDefault(a => a.Value == _Language).Key ?? Constant.DomainLangMaps.First().Key;
            return "https://" + host + "/";
        }
        #endregion

        #region 国家
        /// <summary>
        /// 国家列表
        /// </summary>
        public List<Region> GetCountryList(bool onlyEnabled = true)
        {
            // Passing false includes disabled countries; the lookup helpers below do this so that
            // old codes still resolve.
            var q = DbContext.Query<Region>();
            if (onlyEnabled)
            {
                q = q.Where(a => a.IsEnabled == true);
            }
            // Countries are sorted by SerialNo, and ties by English name.
            return q.OrderBy(a => a.SerialNo).ThenBy(a => a.NameEN).ToList();
        }

        /// <summary>
        /// 国家三字码转国家名称，未找到时返回原编码
        /// </summary>
        public string GetCountryNameByCode(string code, List<Region> countryList = null, Language language = Language.English)
        {
            if (code.IsEmpty())
            {
                // An empty code comes back unchanged, without a query.
                return code;
            }
            // Callers converting many codes can pass a preloaded list to avoid one query per call.
            // Without one, every country is loaded, disabled ones included.
            countryList = countryList ?? GetCountryList(false);
            var region = countryList.FirstOrDefault(a => a.RegionValue == code);
            if (region == null)
            {
                return code;
            }
            // Only Language.Chinese gets NameCN; every other language gets NameEN.
            return language == Language.Chinese ? region.NameCN : region.NameEN;
        }

        /// <summary>
        /// 国家三字码转二字码
        /// </summary>
        public string GetTwoCodeByTreeCode(string code, List<Region> countryList)
        {
            countryList = countryList ?? GetCountryList(false);
            // Returns null when the three-letter code is not in the list.
            return countryList.FirstOrDefault(a => a.RegionValue == code)?.TwoCode;
        }
        #endregion

        #region 汇率
        /// <summary>
        /// 汇率：1单位fromCurrency折合多少toCurrency。
        /// ExchangeRate.Rate 为1单位该币种折合基准币种的值(基准币种本身为1)
        /// </summary>
        public decimal CalcExchangeRate(string fromCurrency, string toCurrency, List<ExchangeRate> exchangeRateList = null)
        {
            // Equal currency codes, ignoring case, return 1 without loading any rates.
            if (string.Equals(fromCurrency, toCurrency, StringComparison.OrdinalIgnoreCase))
            {
                return 1;
            }
            if (exchangeRateList.IsListEmpty())
            {
                // Rates come from the caller's list, then the Redis key "ExchangeRate", and only
                // then from the whole ExchangeRate table.
                exchangeRateList = RedisHelper.Exists("ExchangeRate") ? RedisHelper.Get<List<ExchangeRate>>("ExchangeRate") : DbContext.Query<ExchangeRate>().ToList();
            }
            var from = exchangeRateList.FirstOrDefault(a => string.Equals(a.Currency, fromCurrency, StringComparison.OrdinalIgnoreCase));
            // A missing rate or one of 0 or less is rejected before the division, so a bad row
            // cannot cause division by zero.
            if (from == null || from.Rate <= 0)
            {
                throw new Warning("未设置" + fromCurrency + "汇率");
            }
            var to = exchangeRateList.FirstOrDefault(a => string.Equals(a.Currency, toCurrency, StringComparison.OrdinalIgnoreCase));
            if (to == null || to.Rate <= 0)
            {
                throw new Warning("未设置" + toCurrency + "汇率");
            }
            // Both rates are in base-currency units. If USD has Rate 1 and EUR has Rate 1.1,
            // CalcExchangeRate("USD", "EUR") returns 1 / 1.1 ≈ 0.909.
            return from.Rate / to.Rate;
        }
        #endregion

        #region 促销、优惠、手续费
        /// <summary>
        /// 进行中的促销活动，金额(美元)换算为当前币种
        /// </summary>
        public List<PromotionOutputDto> GetPromotionList()
        {
            // Promotion amounts are stored in USD and are converted to the session currency and
            // rounded to two places. An empty ActivityType becomes null.
            var rate = CalcExchangeRate("USD", _Currency);
            return GetActivePromotions().Select(a => new PromotionOutputDto
            {
                ActivityName = a.ActivityName,
                ActivityType = a.ActivityType.IsEmpty() ? (int?)null : a.ActivityType.ToInt32(),
                MinCharge = (a.MinCharge.ToDecimal() * rate).ToRound(2),
                Deduction = (a.Deduction.ToDecimal() * rate).ToRound(2),
                Description = a.Description
            }).ToList();
        }

        /// <summary>
        /// 满减优惠：商品金额达到最小满足金额的活动中取最大扣减金额，不超过商品金额加运费
        /// </summary>
        public decimal CalcAllowance(decimal goodsAmount, decimal freight)
        {
            // The minimum charge is converted before it is compared with goodsAmount. With rate 1,
            // goods 120 and freight 10, promotions (min 100, cut 15), (min 200, cut 40) and (min
            // 50, cut 5) qualify 15 and 5. The larger, 15, is below the cap of 130, so the result
            // is 15.
            var rate = CalcExchangeRate("USD", _Currency);
            var deduction = GetActivePromotions()
                .Where(a => a.Deduction.ToDecimal() > 0 && a.MinCharge.ToDecimal() * rate <= goodsAmount)
                .Select(a => a.Deduction.ToDecimal() * rate)
                .DefaultIfEmpty(0)
                .Max();
            return Math.Min(deduction, goodsAmount + freight).ToRound(2);
        }

        private List<Promotion> GetActivePromotions()
        {
            var now = DateTime.Now;
            // Only enabled promotions qualify, and the current time must fall strictly between the
            // effective and expiration times. The table is queried on every call.
            return DbContext.Query<Promotion>().Where(a => a.IsEnabled == true && a.EffectiveTime < now && a.ExpirationTime > now).ToList();
        }

        /// <summary>
        /// 手续费：字典HandlingCharge中 DictValue=付款方式、DictText=费率(%)、DictTextEn=每笔固定费用(美元)。
        /// 金额不大于minAmount时不收取；固定费用按times笔计算并换算为currency
        /// </summary>
        public decimal CalcHandlingcharge(string paymentMethod, decimal amount, string currency = null, decimal minAmount = 0, int times = 1)
        {
            // Amounts at or below minAmount are charged nothing, so the default of 0 waives the
            // fee for zero and negative amounts.
            if (amount <= minAmount)
            {
                return 0;
            }
            // The payment method is matched to DictValue ignoring case. An unknown method is
            // charged 0.
            var line = dictService.GetDictLineList("HandlingCharge").FirstOrDefault(a => string.Equals(a.DictValue, paymentMethod, StringComparison.OrdinalIgnoreCase));
            if (line == null)
            {
                return 0;
            }
            // For example, amount 100, DictText "3", DictTextEn "0.3", times 2 and a USD rate of 1
            // give 100 × 3 / 100 = 3, plus 0.3 × 2 × 1 = 0.6, so 3.60. The percentage applies to
            // the amount in its own currency; only the fixed fee is converted.
            decimal fee = amount * line.DictText.ToDecimal() / 100;
            if (line.DictTextEn.ToDecimal() > 0)
            {
                fee += line.DictTextEn.ToDecimal() * times * CalcExchangeRate("USD", currency ?? _Currency);
            }
            return fee.ToRound(2);
        }
        #endregion

        #region 价格梯度
        /// <summary>
        /// 计算商品价格梯度：每档原价按价格区间(美元)取价格公式，再按数量档取系数，换算为当前币种。
        /// 结果写入GradsList、GradsJson、LowestPrice、OLowestPrice
        /// </summary>
        public void CalcProductGrads(ProductEx product, AbstractPrice price, List<PriceFormula> priceFormulaList, decimal exchangeRateFrom, decimal exchangeRateTo, int digits)
        {
            var gradsList = new List<PriceGrads>();
            // Price slots Qty1 to Qty8 and Price1 to Price8 are read by reflection. A property
            // missing on the concrete price type yields null here, and the slot is skipped.
            var t = price.GetType();
            for (int i = 1; i <= 8; i++)
            {
                var qty = t.GetProperty("Qty" + i)?.GetValue(price) as int?;
                var oPrice = t.GetProperty("Price" + i)?.GetValue(price) as decimal?;
                // Only slots where both quantity and price are positive become tiers.
                if (qty.ToInt32() > 0 && oPrice.ToDecimal() > 0)
                {
                    gradsList.Add(new PriceGrads { Qty = qty, OPrice = oPrice });
                }
            }
            // When no slot qualifies, a CustomPrice falls back to a single tier from BasePrice,
            // using BaseQty or 1 when BaseQty is null.
            if (gradsList.Count == 0 && price is CustomPrice customPrice && customPrice.BasePrice.ToDecimal() > 0)
            {
                gradsList.Add(new PriceGrads { Qty = customPrice.BaseQty ?? 1, OPrice = customPrice.BasePrice });
            }
            // Tiers are sorted by quantity, which GetNTaxPrice relies on when it reads GradsJson
            // back.
            gradsList = gradsList.OrderBy(a => a.Qty).ToList();
            gradsList.ForEach(a =>
            {
                // exchangeRateTo converts the source price into USD, because the formula bounds
                // are checked in USD. The first formula whose lower and upper bounds both match is
                // used, and with no match the rate is 1.
                var usdPrice = a.OPrice.ToDecimal() * exchangeRateTo;
                var formula = priceFormulaList?.FirstOrDefault(f => CompareValue(usdPrice, f.SCOTag, f.SPValue) && CompareValue(usdPrice, f.ECOTag, f.EPValue));
                var rate = formula == null ? 1 : GetFormulaRate(formula, a.Qty.ToInt32());
                // Price has to be computed before OPrice is overwritten on the next line, since
                // both start from the source price. For example, source 10, rate 1.2,
                // exchangeRateFrom 0.9 and 2 digits give Price 10.80 and OPrice 9.00.
                a.Price = (a.OPrice.ToDecimal() * rate * exchangeRateFrom).ToRound(digits);
                a.OPrice = (a.OPrice.ToDecimal() * exchangeRateFrom).ToRound(digits);
            });
            product.GradsList = gradsList;
            // GradsJson holds the converted tiers and is what GetNTaxPrice later reads.
            product.GradsJson = JsonConvert.SerializeObject(gradsList);
            // With no tiers, LowestPrice and OLowestPrice are left as they were.
            if (gradsList.Count > 0)
            {
                product.LowestPrice = gradsList.Min(a => a.Price);
                product.OLowestPrice = gradsList.Min(a => a.OPrice);
            }
        }

        private static bool CompareValue(decimal value, string tag, decimal? bound)
        {
            // A missing bound or operator puts no limit on that side. An unrecognised operator
            // also counts as a match.
            if (!bound.HasValue || tag.IsEmpty())
            {
                return true;
            }
            switch (tag.Trim())
            {
                // For example, a formula with ">=" 10 and "<" 50 matches USD prices from 10 up to,
                // but not including, 50.
                case ">": return value > bound.Value;
                case ">=": return value >= bound.Value;
                case "<": return value < bound.Value;
                case "<=": return value <= bound.Value;
                case "=": return value == bound.Value;
                default: return true;
            }
        }

        /// <summary>
        /// 公式中数量不超过qty的最高一档的系数；qty小于第一档时取第一档
        /// </summary>
        private static decimal GetFormulaRate(PriceFormula formula, int qty)
        {
            var t = formula.GetType();
            decimal? rate = null;
            for (int i = 1; i <= 8; i++)
            {
                // Unlike the price slots, each formula slot property is looked up without a null
                // check, so PriceFormula must declare Qty1 to Qty8 and Rate1 to Rate8.
                var tierQty = t.GetProperty("Qty" + i).GetValue(formula) as int?;
                var tierRate = t.GetProperty("Rate" + i).GetValue(formula) as decimal?;
                if (!tierQty.HasValue || !tierRate.HasValue)
                {
                    continue;
                }
                // The first complete slot always sets a starting rate, and any later slot with
                // tierQty ≤ qty replaces it, so the last such slot in 1–8 order wins. With tiers
                // (1, 1.5), (100, 1.3) and (500, 1.1), qty 250 gives 1.3 and qty 0 gives 1.5.
                if (rate == null || tierQty <= qty)
                {
                    rate = tierRate;
                }
            }
            // A formula without any complete slot gives rate 1.
            return rate ?? 1;
        }

        /// <summary>
        /// 数量对应的单价(不含税)：取数量不超过qty的最高一档，不足第一档时取第一档
        /// </summary>
        public decimal GetNTaxPrice(int qty, string gradsJson)
        {
            // An empty JSON string prices at 0.
            if (gradsJson.IsEmpty())
            {
                return 0;
            }
            var gradsList = JsonConvert.DeserializeObject<List<PriceGrads>>(gradsJson).OrderBy(a => a.Qty).ToList();
            // The highest tier not above qty is taken, or the first tier when qty is below every
            // tier. With tiers 1 at 5.00, 10 at 4.50 and 100 at 4.00, qty 50 gives 4.50 and qty 0
            // gives 5.00. An empty tier list gives 0.
            var grads = gradsList.LastOrDefault(a => a.Qty.ToInt32() <= qty) ?? gradsList.FirstOrDefault();
            return grads?.Price.ToDecimal() ?? 0;
        }
        #endregion

        #region 企业、联系人、用户
        /// <summary>
        /// 企业详细信息
        /// </summary>
        public Company GetCompany(Guid? companyID)
        {
            // A null or empty id returns null without querying.
            if (companyID.IsEmpty())
            {
                return null;
            }
            return DbContext.Query<Company>().FirstOrDefault(a => a.CompanyID == companyID);
        }

        /// <summary>
        /// 屏蔽公司检查
        /// </summary>
        public void CheckCompanyBlack(string companyName)
        {
            // The trimmed name must match a CompanyBlack name exactly. A match throws, which stops
            // the registration that called this check.
            var name = companyName.ToStringHasNull().Trim();
            if (DbContext.Query<CompanyBlack>().FirstOrDefault(a => a.CompanyName == name) != null)
            {
                throw new Warning("This company is not allowed to register.");
            }
        }

        /// <summary>
        /// 分配销售：已有企业沿用企业销售，已有联系人沿用联系人销售，新企业分配默认销售代表(Constant.InitSaler)
        /// </summary>
        public async Task<AllotmentSalerDto> AllotmentSaler(string companyName, string country, string email)
        {
            var result = new AllotmentSalerDto();
            // Several companies can share a name. A non-deleted one in the same country is
            // preferred, then any non-deleted one.
            var companyList = await DbContext.Query<Company>().Where(a => a.CompanyName == companyName).ToListAsync();
            var company = companyList.FirstOrDefault(a => !a.IsDeleted.ToBooleanHasNull() && a.Country == country) ?? companyList.FirstOrDefault(a => !a.IsDeleted.ToBooleanHasNull());
            var contact = email.IsEmpty() ? null : await DbContext.Query<Contact>().FirstOrDefaultAsync(a => a.Email == email);
            // The customer salesperson is the company's, or the contact's when no company matches.
            // The contact salesperson is the contact's own, or else falls back to the customer
            // one.
            result.CustomSalerID = company?.SalerID ?? contact?.SalerID;
            result.ContactSalerID = contact?.SalerID ?? result.CustomSalerID;
            // When neither gives a salesperson, the admin user whose NickName equals
            // Constant.InitSaler takes the customer side, and the contact side too if it is still
            // empty. If that admin is missing, both stay null.
            if (result.CustomSalerID.IsEmpty())
            {
                var saler = await DbContext.Query<AdminUser>().FirstOrDefaultAsync(a => a.NickName == Constant.InitSaler);
                result.CustomSalerID = saler?.UserID;
                result.ContactSalerID = result.ContactSalerID ?? saler?.UserID;
            }
            return result;
        }

        /// <summary>
        /// ERP中客户/联系人的归属销售(以本地企业和联系人数据为准)，都没有时返回null
        /// </summary>
        public async Task<ErpSalerDto> GetErpSaler(string companyName, string country, string email)
        {
            // Unlike AllotmentSaler, the company must match both name and country and must be
            // explicitly not deleted.
            var company = await DbContext.Query<Company>().FirstOrDefaultAsync(a => a.CompanyName == companyName && a.Country == country && a.IsDeleted == false);
            var contact = email.IsEmpty() ? null : await DbContext.Query<Contact>().FirstOrDefaultAsync(a => a.Email == email);
            if (company == null && contact == null)
            {
                return null;
            }
            // Salespeople are returned as admin NickNames, and a side with no salesperson gives
            // null.
            return new ErpSalerDto
            {
                CompanyId = company?.ErpID,
                CustomSaleId = GetAdminUserByUserID(company?.SalerID)?.NickName,
                ContactSaleId = GetAdminUserByUserID(contact?.SalerID)?.NickName,
                IsBlacklist = company?.IsBlack
            };
        }

        /// <summary>
        /// 按公司名查找企业，不存在则新建
        /// </summary>
        public Company CheckAndSaveCompany(CompanyInputDto model)
        {
            // All companies with the name are loaded, and the first non-deleted one is picked in
            // memory. An existing company is returned as it is, with none of the input fields
            // applied.
            var company = DbContext.Query<Company>().Where(a => a.CompanyName == model.CompanyName).ToList().FirstOrDefault(a => !a.IsDeleted.ToBooleanHasNull());
            if (company != null)
            {
                return company;
            }
            company = new Company();
            // Matching fields are copied from the input first. The lines below then set the id, a
            // new "C" code, type, level, the customer category and the registration data.
            EntityHandler.CopyObjToObj(model, company);
            company.CompanyID = Guid.NewGuid();
            company.CompanyCode = CommonHandler.GetNewCode("C", busContext, false);
            company.CompanyType = 1;
            company.CompanyLevel = "9";
            company.CompanyCategory = ((int)CompanyCategoryEnum.Customer).ToString();
            company.IsReg = true;
            company.IsDeleted = false;
            company.CreateTime = DateTime.Now;
            company.RegIP = IPHelper.GetTrueIP();
            DbContext.Insert(company);
            // IsNew is set only on companies created here, so callers can tell a new record from
            // an existing one.
            company.IsNew = true;
            // A new company is counted against its salesperson straight away. With no SalerID,
            // UpdateCusCount does nothing.
            UpdateCusCount(company.SalerID);
            return company;
        }

        /// <summary>
        /// 按企业和邮箱查找联系人，不存在则新建
        /// </summary>
        public Contact CheckAndSaveContact(Contact contact)
        {
            // A contact is unique per company and email. An existing one is returned unchanged,
            // and the values passed in are ignored.
            var exist = DbContext.Query<Contact>().FirstOrDefault(a => a.CompanyID == contact.CompanyID && a.Email == contact.Email);
            if (exist != null)
            {
                return exist;
            }
            contact.ContactID = Guid.NewGuid();
            contact.CreateTime = DateTime.Now;
            DbContext.Insert(contact);
            contact.IsNew = true;
            return contact;
        }

        /// <summary>
        /// 由联系人生成新会员(未激活，未入库)
        /// </summary>
        public User InitNewUser(Contact contact)
        {
            // The member is built in memory only, with a disabled status. Inserting it and
            // activating it are left to the caller.
            var user = contact.MapTo<User>();
            user.UserID = Guid.NewGuid();
            user.UserName = contact.Email;
            user.NickName = contact.ContactName;
            user.Email = contact.Email;
            user.CompanyID = contact.CompanyID;
            user.ContactID = contact.ContactID;
            user.SalerID = contact.SalerID;
            user.UserType = (int)UserType.Member;
            user.Status = (int)UserStatus.Disabled;
            user.RegSite = _REGSITE;
            user.Language = _Language;
            user.Currency = _Currency;
            user.IpAddress = IPHelper.GetTrueIP();
            user.CreateTime = DateTime.Now;
            return user;
        }

        /// <summary>
        /// 为当前会员初始化企业和联系人(已有企业时直接返回)
        /// </summary>
        public Company InitCompanyAndContact()
        {
            // The user id comes from the signed-in identity, or from _UserID when there is none. A
            // user that cannot be found stops the call with a warning.
            Guid? uid = _CurrentUser?.UserID ?? _UserID;
            var user = DbContext.Query<User>().FirstOrDefault(a => a.UserID == uid);
            if (user == null)
            {
                throw new Warning("Please sign in first.");
            }
            // A member who already has a company gets it back with no changes.
            var company = GetCompany(user.CompanyID);
            if (company != null)
            {
                return company;
            }
            // Email falls back to UserName, and the company name falls back to the nickname and
            // then the user name. AllotmentSaler is waited on synchronously.
            var email = user.Email ?? user.UserName;
            var companyName = user.NickName ?? user.UserName;
            var salerInfo = AllotmentSaler(companyName, user.Location, email).GetAwaiter().GetResult();
            // The member's own SalerID takes precedence over the allotted one. CheckAndSaveCompany
            // can return an existing company with the same name, in which case the member joins
            // that company.
            company = CheckAndSaveCompany(new CompanyInputDto
            {
                CompanyName = companyName,
                Country = user.Location,
                Email = email,
                Contact = user.NickName,
                Telephone = user.Telephone,
                SalerID = user.SalerID ?? salerInfo.CustomSalerID
            });
            // The contact is created under whichever company was returned, so its CompanyID is
            // always set.
            var contact = CheckAndSaveContact(new Contact
            {
                ContactName = user.NickName,
                Email = email,
                Telephone = user.Telephone,
                CompanyID = company.CompanyID,
                SalerID = user.SalerID ?? salerInfo.ContactSalerID
            });
            var salerID = user.SalerID ?? company.SalerID;
            // One update links the member to the company and contact and sets the salesperson: the
            // member's own, or else the company's.
            DbContext.Update<User>(a => a.UserID == user.UserID, a => new User { CompanyID = company.CompanyID, ContactID = contact.ContactID, SalerID = salerID });
            return company;
        }

        /// <summary>
        /// 会员与企业的销售互相补齐：企业无销售时用会员的销售，否则会员跟随企业的销售
        /// </summary>
        public void CheckAndSetSalesOfCompany(User user, Guid? companyID = null)
        {
            // An explicit companyID overrides the user's. A missing company leaves everything
            // unchanged.
            var company = GetCompany(companyID ?? user.CompanyID);
            if (company == null)
            {
                return;
            }
            // A company without a salesperson takes the member's and recounts it. When both are
            // empty, nothing is written.
            if (company.SalerID.IsEmpty())
            {
                if (!user.SalerID.IsEmpty())
                {
                    DbContext.Update<Company>(a => a.CompanyID == company.CompanyID, a => new Company { SalerID = user.SalerID });
                    UpdateCusCount(user.SalerID);
                }
            }
            else if (user.SalerID != company.SalerID)
            {
                // Otherwise the company's salesperson wins. The member is updated both in the
                // database and on the object passed in, so the caller sees the new SalerID.
                var salerID = company.SalerID;
                DbContext.Update<User>(a => a.UserID == user.UserID, a => new User { SalerID = salerID });
                user.SalerID = salerID;
            }
        }

        /// <summary>
        /// 企业、联系人、会员统一分配销售
        /// </summary>
        public void AssignCompanyAndContactAndUserSaler(Guid? companyID, Guid? salerID)
        {
            // The old salesperson is read before the updates, so both the new and the old can be
            // recounted.
            var oldSalerID = GetCompany(companyID)?.SalerID;
            // Company, contacts and members of the company all get the same salesperson in three
            // separate update statements.
            DbContext.Update<Company>(a => a.CompanyID == companyID, a => new Company { SalerID = salerID });
            DbContext.Update<Contact>(a => a.CompanyID == companyID, a => new Contact { SalerID = salerID });
            DbContext.Update<User>(a => a.CompanyID == companyID, a => new User { SalerID = salerID });
            UpdateCusCount(salerID);
            // The old salesperson is recounted only when it differs, so a reassignment to the same
            // person recounts once.
            if (oldSalerID != salerID)
            {
                UpdateCusCount(oldSalerID);
            }
        }

        /// <summary>
        /// 重新统计销售的客户数
        /// </summary>
        public void UpdateCusCount(Guid? userID)
        {
            if (userID.IsEmpty())
            {
                return;
            }
            // Only non-deleted companies count, and the count overwrites CusCount instead of
            // adjusting it.
            var count = DbContext.Query<Company>().Where(a => a.SalerID == userID && a.IsDeleted == false).Count();
            DbContext.Update<AdminUser>(a => a.UserID == userID, a => new AdminUser { CusCount = count });
        }

        public AdminUser GetAdminUserByUserID(Guid? userID)
        {
            // Empty ids return null without reaching the authenticator.
            if (userID.IsEmpty())
            {
                return null;
            }
            return adminAuthenticator.FindById(userID);
        }

        public MemberUser GetMemberUserByUserID(Guid? userID)
        {
            // The member is mapped to MemberUser. A null result from FindById gives null.
            return memberAuthenticator.FindById(userID)?.MapTo<MemberUser>();
        }
        #endregion

        #region 地址、物流
        public AddressInfo GetAddress(Guid? addressID)
        {
            // Delegates to addressService.
            return addressService.GetAddress(addressID);
        }

        public List<AddressInfo> GetAddressList()
        {
            // Delegates to addressService.
            return addressService.AddressList();
        }

        /// <summary>
        /// 国家可用的物流方式：国家关联的运费模板，首重最低者为默认；exchange时运费(美元)换算为当前币种
        /// </summary>
        public List<ExpressEx> GetExpressList(string countryCode, bool exchange = true)
        {
            var region = DbContext.Query<Region>().FirstOrDefault(a => a.RegionValue == countryCode);
            // Region.TemplateIDs is a comma-separated list of freight template ids, and empty
            // entries are dropped. An unknown country or one with no templates gets an empty list.
            var templateIDs = region?.TemplateIDs.ToStringHasNull().Split(',', StringSplitOptions.RemoveEmptyEntries).Select(a => a.ToInt32()).ToList();
            if (templateIDs.IsListEmpty())
            {
                return new List<ExpressEx>();
            }
            // With exchange false, fees stay in USD.
            var rate = exchange ? CalcExchangeRate("USD", _Currency) : 1;
            // Templates are sorted by base fee in memory. For templates 3 and 7 with base fees 20
            // and 12, template 7 comes first and becomes the default.
            var list = DbContext.Query<FreightTemplate>().Where(a => templateIDs.Contains(a.TemplateID)).ToList()
                .OrderBy(a => a.BaseFee)
                .Select(a => new ExpressEx { ExpressName = a.Express, BaseFee = (a.BaseFee.ToDecimal() * rate).ToRound(2), IsEnabled = true, IsDefault = false })
                .ToList();
            if (list.Count > 0)
            {
                list[0].IsDefault = true;
            }
            return list;
        }
        #endregion

        #region 消息
        /// <summary>
        /// 抄送：销售邮箱和站点发件邮箱
        /// </summary>
        public string GetCCEmail(int? regSite, string salerEmail)
        {
            // The site's mailbox comes from GetMailbox with no specific account.
            var mailbox = GetMailbox(null, regSite);
            // Empty addresses are dropped and duplicates removed, so a salesperson whose email is
            // the site mailbox appears only once.
            return string.Join(",", new[] { salerEmail, mailbox?.Email }.Where(a => a.IsNotEmpty()).Distinct());
        }

        /// <summary>
        /// 按模板编码生成消息标题和内容(模板中的{属性名}换成消息的同名属性值)，isSend时通过邮箱账户(Mailbox)以SMTP发出。
        /// title/content不为空时代替模板生成的标题/内容
        /// </summary>
        public void SendMessage(TemplateMessage message, string title = "", string content = "", bool isSend = true)
        {
            // The site falls back to the session site when the message carries none.
            var regSite = message.RegSite ?? _REGSITE;
            var templateList = DbContext.Query<MessageTemplate>().Where(a => a.TemplateCode == message.TemplateCode).ToList();
            // A template whose OwnSite text contains the site number is preferred, and otherwise
            // the first template with the code is used. Without any template the call throws.
            var template = templateList.FirstOrDefault(a => a.OwnSite.ToStringHasNull().Contains(regSite.ToStringHasNull())) ?? templateList.FirstOrDefault();
            if (template == null)
            {
                throw new Warning("未找到消息模板" + message.TemplateCode);
            }
            var renderedTitle = RenderTemplate(template.TemplateTitle, message);
            var renderedContent = RenderTemplate(template.TemplateContent, message);
            // Title and Content are written onto the message even when isSend is false, so the
            // caller can keep the rendered text.
            message.Title = title.IsNotEmpty() ? title : renderedTitle;
            message.Content = content.IsNotEmpty() ? content : renderedContent;
            if (!isSend)
            {
                return;
            }
            // The sender is the message's FromAccount when that mailbox exists, otherwise the
            // site's or the first mailbox.
            var mailbox = GetMailbox(message.FromAccount, regSite);
            if (mailbox == null)
            {
                throw new Warning("未设置发件邮箱");
            }
            using (var mail = new MailMessage())
            {
                mail.From = new MailAddress(mailbox.Email);
                // Recipients may be separated by commas or semicolons. An address the framework
                // rejects throws from Add.
                SplitEmails(message.ToAccount).ForEach(a => mail.To.Add(a));
                SplitEmails(message.CCEmail).ForEach(a => mail.CC.Add(a));
                mail.Subject = message.Title;
                mail.Body = message.Content;
                mail.IsBodyHtml = true;
                if (!message.FileList.IsListEmpty())
                {
                    // Attachment paths that do not exist on disk are skipped without an error.
                    message.FileList.Where(File.Exists).ToList().ForEach(a => mail.Attachments.Add(new Attachment(a)));
                }
                // The send is synchronous, and SMTP failures propagate to the caller. The client
                // and the message are both disposed when the block ends.
                using (var client = new SmtpClient(mailbox.Server, mailbox.Port))
                {
                    client.EnableSsl = mailbox.IsSSL;
                    client.Credentials = new NetworkCredential(mailbox.Email, mailbox.Password);
                    client.Send(mail);
                }
            }
        }

        /// <summary>
        /// 发件邮箱：指定账户，否则Type等于站点的账户，否则第一个账户
        /// </summary>
        private Mailbox GetMailbox(string email, int? regSite)
        {
            // Every mailbox is loaded, and the choice is made in memory.
            var list = DbContext.Query<Mailbox>().ToList();
            return list.FirstOrDefault(a => email.IsNotEmpty() && a.Email == email)
                ?? list.FirstOrDefault(a => a.Type == regSite.ToInt32())
                ?? list.FirstOrDefault();
        }

        private static List<string> SplitEmails(string emails)
        {
            // Entries are trimmed, and blanks left after trimming are dropped.
            return emails.ToStringHasNull().Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a.IsNotEmpty()).ToList();
        }

        private static string RenderTemplate(string text, TemplateMessage message)
        {
            if (text.IsEmpty())
            {
                return text;
            }
            // Each string or value-type property of TemplateMessage, nullable ones included,
            // replaces the {Name} placeholder with its value. A template "Dear {ToAccount}"
            // therefore gets the ToAccount value. Placeholders with no matching property stay in
            // the text.
            foreach (var p in typeof(TemplateMessage).GetProperties())
            {
                var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (type != typeof(string) && !type.IsValueType)
                {
                    continue;
                }
                var value = p.GetValue(message);
                // Dates are formatted as yyyy-MM-dd HH:mm:ss. A set DateTime? is boxed as a
                // DateTime, so it matches this pattern too.
                var str = value is DateTime time ? time.ToString("yyyy-MM-dd HH:mm:ss") : value.ToStringHasNull();
                text = text.Replace("{" + p.Name + "}", str);
            }
            return text;
        }
        #endregion

        #region 上传
        /// <summary>
        /// 保存请求中的第一个文件到folderPath(站点路径)
        /// </summary>
        public UploadResult UploadFile(string folderPath)
        {
            var result = new UploadResult();
            // Files come from the current request form, and only the first one is saved.
            var files = HttpContextBase.Current.Request.Form.Files;
            if (files.Count == 0)
            {
                result.state = ResultType.error.ToString();
                result.message = "未获取到上传文件";
                return result;
            }
            var file = files[0];
            // The file is stored under a random 32-character name with the original extension in
            // lowercase. The client's file name is not kept.
            var suffix = Path.GetExtension(file.FileName).ToLower();
            var fileName = Guid.NewGuid().ToString("N") + suffix;
            // The async save is waited on synchronously.
            var absolutePath = SaveFile(file, folderPath, fileName).GetAwaiter().GetResult();
            result.state = ResultType.success.ToString();
            result.message = "上传成功";
            // A trailing slash on folderPath is trimmed, so "/res/img/" and "/res/img" give the
            // same URL.
            result.url = folderPath.TrimEnd('/') + "/" + fileName;
            result.absolutePath = absolutePath;
            result.fileSuffix = suffix;
            return result;
        }

        /// <summary>
        /// 保存多个文件，返回站点路径；folderPath为空时存入 /res/file/yyyyMMdd
        /// </summary>
        public async Task<List<string>> UploadFileAsync(List<IFormFile> files, string folderPath)
        {
            // Without a folder, files go into a folder for the current day.
            if (folderPath.IsEmpty())
            {
                folderPath = "/res/file/" + DateTime.Now.ToString("yyyyMMdd");
            }
            var urls = new List<string>();
            // Files are saved one after another, and the URLs keep the input order.
            foreach (var file in files)
            {
                var fileName = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName).ToLower();
                await SaveFile(file, folderPath, fileName);
                urls.Add(folderPath.TrimEnd('/') + "/" + fileName);
            }
            return urls;
        }

        private static async Task<string> SaveFile(IFormFile file, string folderPath, string fileName)
        {
            // The site path is mapped to a physical directory. CreateDirectory does nothing when
            // the directory already exists.
            var dir = HttpContextBase.MapPath(folderPath);
            Directory.CreateDirectory(dir);
            var absolutePath = Path.Combine(dir, fileName);
            // File.Create replaces any existing file with the same name, and the stream is closed
            // once the upload has been copied.
            using (var stream = File.Create(absolutePath))
            {
                await file.CopyToAsync(stream);
            }
            return absolutePath;
        }
        #endregion
    }
}
