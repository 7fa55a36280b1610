/*
 * Manages customer companies and the records attached to them. Similar companies are found through
 * Elasticsearch name matching and stored as CompanyRelation pairs, and customer searches are
 * limited by a saler's data permissions. Saving runs duplicate checks and an ERP ownership check,
 * creates a contact and login user for new customers, and writes a diff of each edit as a follow
 * record. Merging moves contacts, login users, BOMs and sales orders to a target company and keeps
 * their first owner in OCompanyID/OCompanyName, so ReleaseMerged can reverse it. All methods share
 * DbContext, whose Session carries the explicit transactions, and _CurrentUser for ownership and
 * auditing; BatchGenCompanyRelation must fill the companyindex index before GenCompanyRelation can
 * find anything.
 */
using Chloe;
using KellermanSoftware.CompareNetObjects;
using Valrelio.Entity;
using Newtonsoft.Json;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Mapper;
using TALVARIO.Util;
using TALVARIO.Util.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using TALVARIO.Log;
using Valrelio.Entity.Dtos.OutputDtos;
using Valrelio.Entity.ViewModels;
using Elasticsearch.Net;
using Nest;
using System.Threading;
using Newtonsoft.Json.Linq;
using Language = Valrelio.Entity.Language;

namespace Valrelio.Domain
{
    /// <summary>
    /// Customer service over the Company entity. The three service properties below must be set
    /// before any method that uses them is called, because none of them is created in this class.
    /// </summary>
    public class CompanyService : AppServiceBase<Company>, ICompanyService, IAppService, IDisposable
    {
        /// <summary>
        /// Supplies the saler data-permission list through GetUserDataAuthorize and the saler list
        /// used to resolve nicknames.
        /// </summary>
        public UserService _userService { get; set; }
        /// <summary>
        /// Supplies country lists and code-to-name lookup, the ERP saler lookup, customer count
        /// refreshes and template messages.
        /// </summary>
        public CommonService _commonService { get; set; }
        /// <summary>
        /// Receives the change-log remarks built by AddOptRecored.
        /// </summary>
        public FollowRecordService _followRecordService { get; set; }

        /// <summary>
        /// Rebuilds similarity relations for every non-deleted company. It ensures the companyindex
        /// index exists, bulk-indexes each company's ID, name and country, and then calls
        /// GenCompanyRelation per company, which searches that same index. Indexing has to finish
        /// first because each company is matched against all the others.
        /// </summary>
        public void BatchGenCompanyRelation()
        {
            CreateIndex<CompanyBase>("companyindex");
            var companys = DbContext.Query<Company>().Where(a => a.IsDeleted == false).Select(a=>new CompanyBase
            {
                CompanyID = a.CompanyID,
                CompanyName=a.CompanyName,
                Country=a.Country
            }).ToList();
            if(!companys.IsListEmpty())
            {
                // Sends the list in batches of 100. For 250 companies the loop indexes items 0–99,
                // 100–199 and 200–249; the next Skip(300).Take(100) is empty, so Any() ends the
                // loop after three IndexMany calls. pageCompanies is a deferred query over the
                // in-memory list and is re-evaluated at each Any().
                int k = 0;
                int size = 100;
                var pageCompanies = companys.Take(size);
                while (pageCompanies.Any())
                {
                    CommonHandler.client.IndexMany(pageCompanies, "companyindex");
                    k++;
                    pageCompanies = companys.Skip(k * (size)).Take(size);
                }

                // Elasticsearch makes newly indexed documents searchable only after a refresh,
                // which by default happens about once a second. The pause lets the searches that
                // follow see the batches just sent.
                Thread.Sleep(1000);
                foreach (var company in companys)
                {
                    GenCompanyRelation(company);
                }
            }
        }

        /// <summary>
        /// Links one company to others whose names score close to its own in companyindex. It
        /// inserts a CompanyRelation, with this company as A and the other as B, for each partner
        /// not yet related. Two searches run: one to learn the top score, one filtered by 80% of
        /// it.
        /// </summary>
        public void GenCompanyRelation(CompanyBase company)
        {
            //获取相似度最高的分数
            var maxScore = CommonHandler.client.Search<CompanyBase>(s => s.Index("companyindex")
                .Query(q => q
                    .Match(m => m
                        .Field(f => f.CompanyName)
                        .Query(company.CompanyName)))).MaxScore;
            //客户所在国家在es中保存的是国家代码，用国家名搜索无法搜索出来，所以筛选分数设置为最高分的80%，方便筛选
            Double minscore = maxScore * 0.8;
            //筛选出相似度超过最大分80%的客户，即重复的客户
            //排除掉已经存在关系的公司，避免关系表出现a,c这样，后面再插入a,c这样的冗余数据。
            //先排除已经存在关系的再筛选ID不为当前客户的公司(因为最大分的一定是当前ID，一样可以筛选出a,b关系),这样筛选出来一定是a,b a,c这样的结构关系而不会a,b就筛选不出a,c
            var companyIds=CommonHandler.client.Search<CompanyBase>(s => s.Index("companyindex")
                .Query(q => q
                    .Match(m => m
                        .Field(f => f.CompanyName)
                        .Query(company.CompanyName)))
                .MinScore((Double?)minscore)).Documents.ToList().Where(a => a.CompanyID != company.CompanyID).Select(a => a.CompanyID).ToList();
            //获取关联公司
            var customs = DbContext.Query<CompanyRelation>().Where(a => a.CompanyID_A == company.CompanyID|| a.CompanyID_B == company.CompanyID).ToList();
            //所有关联客户ID
            var allRelationCompanyIds = customs.Select(a => a.CompanyID_A).Union(customs.Select(a => a.CompanyID_B)).Where(a => a != company.CompanyID).ToList();
            //排除已存在关系的，再插入新关系表
            var noSimilarIds = companyIds.Except(allRelationCompanyIds).ToList();
            if(!noSimilarIds.IsListEmpty())
            {
                foreach (var item in noSimilarIds)
                {
                    CompanyRelation relation = new CompanyRelation();
                    relation.CompanyID_A = company.CompanyID;
                    relation.CompanyID_B = item;
                    relation.IsDeleted = false;
                    DbContext.Insert(relation);
                }
            }
        }

        /// <summary>
        /// Soft-deletes the pair in either column order, so (A, B) and (B, A) are both hidden.
        /// Because GenCompanyRelation ignores IsDeleted when it reads existing pairs, a removed
        /// pair is not inserted again by regeneration. Returns a fixed success message.
        /// </summary>
        public string RemoveSimlarRelation(CompanyRelation relation)
        {
            DbContext.Update<CompanyRelation>(a => (a.CompanyID_A == relation.CompanyID_A && a.CompanyID_B == relation.CompanyID_B) || (a.CompanyID_B == relation.CompanyID_A && a.CompanyID_A == relation.CompanyID_B), a => new CompanyRelation { IsDeleted = true });
            return "移除成功";
        }
        /// <summary>
        /// Pages customers (CompanyType 1, not deleted, with a saler) that match the query. Filters
        /// run on a company-contact left join so contact email, name and saler can be matched. The
        /// matching company IDs are made distinct and joined back to the base set, so each company
        /// appears once however many contacts matched. After paging, saler names, display country
        /// names, tags and, in the similar-only view, partner counts are filled in.
        /// </summary>
        public PageResult<Company> GetCustomerList(CompanyQuery query)
        {
            // temp holds the base conditions and temp1 the filterable join; they are combined only
            // at the inner join further down.
            var temp = DbContext.Query<Company>().Where(a => a.CompanyType == 1 && a.IsDeleted == false&&a.SalerID!=null);
            var temp1 = DbContext.
            Query<Company>()
            .LeftJoin<Contact>((a, b) => a.CompanyID == b.CompanyID);
            //客户-业务员权限
            if (_CurrentUser.UserType == UserType.Saler)
            {
                // A saler sees a company when the company's own saler, or the saler of any of its
                // contacts, is in the permitted user list.
                var userIDs = _userService.GetUserDataAuthorize(_CurrentUser.UserID);
                temp1 = temp1.Where((a, b) => userIDs.Contains(a.SalerID) || userIDs.Contains(b.SalerID));
            }
            if (!string.IsNullOrEmpty(query.CompanyCode))
            {
                temp1 = temp1.Where((a, b) => a.CompanyCode.Contains(query.CompanyCode));
            }
            if (!string.IsNullOrEmpty(query.CompanyLevel))
            {
                temp1 = temp1.Where((a, b) => a.CompanyLevel.Equals(query.CompanyLevel));
            }
            if (!string.IsNullOrEmpty(query.CompanyName))
            {
                // Merged companies keep their name and point at the company they were merged into
                // through ParentID. A name search therefore also returns the parents of matching
                // merged companies.
                var tmps = DbContext.Query<Company>().Where(x => x.CompanyName.Contains(query.CompanyName)&&x.ParentID!=null).ToList();
                var tmpIds = tmps.Select(x => x.ParentID).ToList();

                temp1 = temp1.Where((a, b) => a.CompanyName.Contains(query.CompanyName) || tmpIds.Contains(a.CompanyID));
            }
            if (!string.IsNullOrEmpty(query.Email))
            {
                temp1 = temp1.Where((a, b) => b.Email.Contains(query.Email));
            }
            if (query.Contact.IsNotEmpty())
            {
                temp1 = temp1.Where((a, b) => b.ContactName.Contains(query.Contact));
            }
            if (query.SalerIds != null)
            {
                // Matches on the contact's saler, not the company's.
                temp1 = temp1.Where((a, b) => query.SalerIds.Contains(b.SalerID));
            }
            if (query.Country!=null)
            {
                temp1 = temp1.Where((a, b) => query.Country.Contains(a.Country));
            }
            // The left join yields one row per contact, so the IDs are made distinct before
            // joining back; a company with three contacts would otherwise appear three times.
            var t1 = temp1.Select((a, b) => a.CompanyID).Distinct();
            var result = temp.InnerJoin(t1, (a, b) => a.CompanyID == b)
                .Select((a,b)=>a);
            List<CompanyRelation> relationList = null;
            // Similar-only view. With a CompanyID the relation set is that company's live pairs,
            // otherwise every live pair. The result is limited to companies found on either side,
            // so with a CompanyID the company itself is listed alongside its partners.
            if(query.OnlySimilar.ToBooleanHasNull())
            {
                if (!query.CompanyID.IsGuidEmpty())
                {
                    relationList = DbContext.Query<CompanyRelation>().Where(a => a.IsDeleted == false&&(a.CompanyID_A==query.CompanyID||a.CompanyID_B==query.CompanyID)).ToList();
                }
                else
                {
                    relationList = DbContext.Query<CompanyRelation>().Where(a => a.IsDeleted == false).ToList();
                }
                if(!relationList.IsListEmpty())
                {
                    //取出所有存在关系的公司，查询后面再筛选出其中是当前客户的相似客户
                    var companyIds= relationList.Select(a => a.CompanyID_A).Union(relationList.Select(a => a.CompanyID_B)).Distinct().ToList();
                    if (!companyIds.IsListEmpty())
                    {
                        result = result.Where(a => companyIds.Contains(a.CompanyID));
                    }
                    else
                    {
                        result = result.Where(a => a.CompanyID==null);
                    }
                }
                else
                {
                    // Filters on a null CompanyID rather than leaving the result unfiltered, so
                    // having no relations does not fall back to listing all customers.
                    result = result.Where(a => a.CompanyID == null);
                }
            }
            // Newest customers come first; ToPageList then applies the query's paging.
            result = result.OrderByDesc(a => a.CreateTime);
            var resultList = result.ToPageList(query);
            #region 查询相关字段
            // Salers, the country list, tags and tag links are loaded once for the whole page
            // rather than once per row. The assignments below change only the returned objects and
            // are not saved.
            var saleIDs = resultList.Where(a => a.SalerID.HasValue).Select(a => a.SalerID).Distinct().ToArray();
            var salers = DbContext.Query<AdminUser>().Where(a => saleIDs.Contains(a.UserID)).ToList();
            var countryList = _commonService.GetCountryList(false);
            var companyTags = DbContext.Query<CompanyTag>().ToList();
            var companyTagRels = DbContext.Query<CompanyTagRel>().ToList();
            resultList.ForEach(async a =>
            {
                a.SalerName = salers?.FirstOrDefault(s => s.UserID == a.SalerID)?.NickName;
                // CountryN keeps the stored country code, while Country is replaced with the
                // English name used on the mall side.
                a.CountryN = a.Country;
                a.Country = _commonService.GetCountryNameByCode(a.Country, countryList, Language.English);//对应商城的country
                // The partner count is computed only when listing all similar companies. Example:
                // live pairs (A, B), (C, A) and (A, D) give A the partners B, C and D, so SCount
                // is 3; A itself is excluded.
                if (query.OnlySimilar.ToBooleanHasNull() && query.CompanyID.IsGuidEmpty())
                {
                    //需要筛除所有关系为他自身的数据，因为自身公司与自身公司是相等的，不需要被筛选出来
                    var temrelations = relationList.Where(r => r.CompanyID_A == a.CompanyID || r.CompanyID_B == a.CompanyID).ToList();
                    a.SCount = temrelations.Select(r => r.CompanyID_A).Union(temrelations.Select(r => r.CompanyID_B)).Where(r => r != a.CompanyID).Distinct().Count();
                }
                // Each tag link gets its tag text. A link whose TagId has no matching tag keeps a
                // null Tag.
                var companyTagRel = companyTagRels.Where(x => x.CompanyId == a.CompanyID).ToList();
                companyTagRel.ForEach(x => x.Tag = companyTags.FirstOrDefault(o => o.Id == x.TagId)?.Tag);
                a.CompanyTags = companyTagRel;
            });
            #endregion

            PageResult<Company> page = new PageResult<Company>();
            resultList.MapTo(page);
            return page;
        }
        /// <summary>
        /// Loads one customer with shipping addresses (type 1), billing addresses (type 2), follow
        /// records, express accounts and tags. Only Guid.Empty is rejected by the first check; a
        /// null ID passes it.
        /// </summary>
        public Valrelio.Entity.CompanyEx GetCustomer(Guid? companyID)
        {
            if (companyID == Guid.Empty)
            {
                throw new Warning("客户ID不能为空！");
            }
            var temp = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyID == companyID);
            CompanyEx companyEx = new CompanyEx();
            // Copies the company into the richer CompanyEx before the extra lists are attached.
            temp.MapTo(companyEx);
            companyEx.ShppingAddressList = DbContext.Query<CompanyAddress>().Where(a => a.CompanyID == companyID && a.AddressType == 1).ToList();
            companyEx.BillingAddressList = DbContext.Query<CompanyAddress>().Where(a => a.CompanyID == companyID && a.AddressType == 2).ToList();
            var countryList = _commonService.GetCountryList(false);
            // Address country codes are replaced in place with English names. One country list,
            // fetched once, serves both address lists.
            if (!companyEx.ShppingAddressList.IsListEmpty()) companyEx.ShppingAddressList.ForEach(a => a.Country = _commonService.GetCountryNameByCode(a.Country, countryList, Language.English));

            if (!companyEx.BillingAddressList.IsListEmpty()) companyEx.BillingAddressList.ForEach(a => a.Country = _commonService.GetCountryNameByCode(a.Country, countryList, Language.English));

            // Follow records are linked by SourceBillID. AddOptRecored writes change logs there,
            // so edits made through SaveCustomer appear here, newest first.
            companyEx.FollowRecordList = DbContext.Query<FollowRecord>()
                .Where(a => a.SourceBillID == companyID)
                .OrderByDesc(a => a.CreateTime).ToList();

            companyEx.CompanyExpressAccountList = DbContext.Query<CompanyExpressAccount>().Where(c => c.CompanyId == companyID.Value).Select(c => new CompanyExpressAccountDto
            {
                Id = c.Id,
                CompanyId = c.CompanyId,
                ExpressAccount = c.ExpressAccount,
                ExpressCompany = c.ExpressCompany,
                CreateTime = c.CreateTime,
                UpdateTime = c.UpdateTime
            }).ToList();

            // The tag table is loaded only when the company has links. A link to a tag that no
            // longer exists adds nothing.
            var companyTagRel = DbContext.Query<CompanyTagRel>().Where(x => x.CompanyId == companyID.Value).ToList();
            if (!companyTagRel.IsListEmpty())
            {
                var companyTags = DbContext.Query<CompanyTag>().ToList();
                companyTagRel.ForEach(x => {
                    var companyTag = companyTags.FirstOrDefault(t => t.Id == x.TagId);
                    if(companyTag != null)
                    {
                        companyEx.CompanyTags.Add(companyTag);
                    }
                });
            }

            return companyEx;
        }
        /// <summary>
        /// Creates or updates a customer and returns its ID; a non-empty CompanyID means update. On
        /// update, the stored row is loaded, name+country and code uniqueness are checked against
        /// other companies, and the differences are logged after saving. On insert, a new company
        /// is built with defaults, checked against ERP ownership and given a code unless it is
        /// manual. It is then inserted together with a contact and, when missing, a login user, all
        /// in one transaction.
        /// </summary>
        public async Task<Guid?> SaveCustomer(CompanyEx model)
        {
            if (model == null) throw new Warning("没有需要保存的对象");
            SQLAction action = SQLAction.Insert;
            Company orginal = new Company();
            Company orginalCopy = new Company();
            Contact contact = new Contact();
            if (((Company)model).CompanyID.ToGuid() != Guid.Empty)
            {
                orginal = DbContext.Query<Company>().FirstOrDefault(p => p.CompanyID == model.CompanyID);
                if (orginal == null)
                {
                    throw new Warning("未查询到当前记录");
                }
                //公司重名判断
                var exitCompany = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyName == model.CompanyName && a.Country == model.Country && a.CompanyID != model.CompanyID);
                if (exitCompany != null)
                {
                    if(exitCompany.IsDeleted.ToBooleanHasNull())
                    {
                        if(exitCompany.ParentID.HasValue)
                        {
                            var parentCompany=DbContext.Query<Company>().FirstOrDefault(a => a.CompanyID == exitCompany.ParentID);
                            if(parentCompany!=null)
                            {
                                throw new Warning("不允许将公司名修改为【"+model.CompanyName+ "】，因【"+model.CompanyName+"】已被合并到【"+parentCompany.CompanyName+"】");
                            }
                        }
                        throw new Warning("不允许将公司名修改为【" + model.CompanyName + "】，因【" + model.CompanyName + "】已被合并");
                    }
                    throw new Warning("公司名称不能重复");
                }
                //公司编码重复性判断
                exitCompany = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyCode == model.CompanyCode && a.CompanyID != model.CompanyID);
                if (exitCompany != null)
                {
                    throw new Warning("公司编码不能重复");
                }
                // The untouched copy is taken before the model is copied in, so AddOptRecored can
                // compare the old and new values.
                orginal.MapTo(orginalCopy);
                // Tracking the loaded row before CopyObjToObj lets the context see which
                // properties change by the time Update is called.
                DbContext.TrackEntity(orginal);
                action = SQLAction.Update;
            }
            else
            {
                //公司重名判断
                var exitCompany = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyName == model.CompanyName && a.Country == model.Country);
                if (exitCompany != null)
                {
                    if (exitCompany.IsDeleted.ToBooleanHasNull())
                    {
                        if (exitCompany.ParentID.HasValue)
                        {
                            var parentCompany = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyID == exitCompany.ParentID);
                            if (parentCompany != null)
                            {
                                throw new Warning("不允许新增公司【" + model.CompanyName + "】，因其已被合并到【" + parentCompany.CompanyName + "】");
                            }
                        }
                        throw new Warning("不允许新增公司【" + model.CompanyName + "】，因其已被合并");
                    }
                    throw new Warning("公司名称不能重复");
                }
                //公司编码重复性判断
                exitCompany = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyCode == model.CompanyCode);
                if (exitCompany != null)
                {
                    throw new Warning("公司编码不能重复");
                }
                orginal = new Company();
                orginal.CompanyID = Guid.NewGuid();
                orginal.CreateTime = DateTime.Now;
                // New customers get CompanyType 1, the type GetCustomerList lists. They also get
                // level "9" when the model gives none, and the Customer category.
                orginal.CompanyType = 1;
                orginal.IsReg = false;
                orginal.IsDeleted = false;
                orginal.CompanyLevel = ((Company)model).CompanyLevel ?? "9";
                orginal.CompanyCategory = ((int)CompanyCategoryEnum.Customer).ToString();
                orginal.BannerIds = model.BannerIds;
            }
            // In both paths the model's values are copied onto the prepared row, after the
            // defaults are set.
            EntityHandler.CopyObjToObj(model, orginal);
            if (action == SQLAction.Insert)
            {
                try
                {
                    // Everything from the ERP check to the user insert shares this transaction.
                    // Any exception, including the conflict Warnings below, ends in the rollback
                    // in the catch block.
                    DbContext.Session.BeginTransaction();
                    //ERP同步
                    var erpSaler = await _commonService.GetErpSaler(orginal.CompanyName,orginal.Country,orginal.Email);
                    if (erpSaler != null)
                    {
                        if (erpSaler.CustomSaleId.IsNotEmpty() && erpSaler.CustomSaleId != _CurrentUser.NickName)
                        {
                            var sale = await DbContext.Query<AdminUser>().FirstOrDefaultAsync(a=>a.NickName==erpSaler.CustomSaleId);
                            throw new Warning($"发生冲突,客户在ERP中[{orginal.CompanyName}]已归属{sale?.NickName}");
                        }
                        else if (erpSaler.ContactSaleId.IsNotEmpty() && erpSaler.ContactSaleId != _CurrentUser.NickName)
                        {
                            var sale= await DbContext.Query<AdminUser>().FirstOrDefaultAsync(a => a.NickName == erpSaler.ContactSaleId);
                            throw new Warning($"发生冲突,客户下联系人在ERP中[{orginal.Email}]已归属{sale?.NickName}");
                        }
                        else
                        {
                            orginal.SalerID = _CurrentUser.UserID;
                        }
                    }
                    // A code is generated only when the customer is not flagged as manual. A
                    // manual code comes from the model and was checked for uniqueness above.
                    if(!model.IsManual.ToBooleanHasNull())
                    {
                        orginal.CompanyCode = CommonHandler.GetNewCode(BLLEnum.C.ToString(), busContext,false);
                    }
                    DbContext.Insert<Company>(orginal);
                    // The company's own contact fields become its first contact. SaveContact
                    // throws if the email or contact name is empty, which aborts the whole insert.
                    // It also assigns the ContactID that the new login user references.
                    contact = new Entity.Contact() { CompanyID = orginal.CompanyID, SalerID = orginal.SalerID, ContactName = orginal.Contact, Email = orginal.Email, Telephone = orginal.Telephone };
                    this.SaveContact(contact);
                    // An existing login user is looked up by company, email and saler. When none
                    // is found, one is created with the company's email as user name, English and
                    // USD defaults, registration source 2 and status 1.
                    var user = await DbContext.Query<User>().FirstOrDefaultAsync(x => x.CompanyID == model.CompanyID && x.Email == orginal.Email && x.SalerID == orginal.SalerID);
                    if (user == null)
                    {
                        Guid guid = Guid.NewGuid();
                        user = new User
                        {
                            UserID = guid,
                            CompanyID = orginal.CompanyID,
                            UserName = orginal.Email,
                            NickName = orginal.Contact,
                            ContactID = contact.ContactID,
                            Password = guid.ToString(),
                            Email = orginal.Email,
                            Telephone = orginal.Telephone,
                            SalerID = orginal.SalerID,
                            Language = "English",
                            Currency = "USD",
                            RegisteSource = 2,
                            Status = 1,
                            CreateTime = DateTime.Now,
                        };
                        // The random GUID serves as the initial password. Its hash goes into
                        // PasswordHash, and the Password field then holds that hash in encrypted
                        // form.
                        user.PasswordHash = Crypto.HashPassword(user.Password);


                        var desompt = new CryptoHelper("YOUR_CRYPTO_KEY_");
                        user.Password = desompt.Encrypt(user.PasswordHash);
                        await DbContext.InsertAsync<User>(user);
                    }
                    DbContext.Session.CommitTransaction();
                }
                catch (Exception)
                {
                    // The check avoids a rollback when no transaction is open, and the original
                    // exception is rethrown unchanged.
                    if (DbContext.Session.IsInTransaction) DbContext.Session.RollbackTransaction();
                    throw;
                }
                finally
                {
                    // The session is disposed whether the insert succeeded or failed.
                    DbContext.Session.Dispose();
                }

            }
            else
            {
                // The update runs without an explicit transaction, and the change log is saved
                // only after the row has been written.
                DbContext.Update(orginal);
                //记录操作日志
                AddOptRecored(orginal.CompanyID, orginalCopy, orginal);
            }
            return orginal.CompanyID;
        }
        /// <summary>
        /// Writes a follow record describing how two versions of an object differ: one sentence per
        /// changed property, prefixed with the current user's nickname. Nothing is written when the
        /// comparison finds no difference.
        /// </summary>
        public void AddOptRecored<T>(Guid? id, T expected, T actual)
        {
            var compareLogic = EntityHandler.CreateComparator();
            ComparisonResult result = compareLogic.Compare(expected, actual);//显示差异
            if (!result.AreEqual)
            {
                // Known property names are shown with their Chinese labels. Any other changed
                // property keeps its raw name in the remark.
                var dic = new Dictionary<string, string>();
                dic.Add("CompanyName", "客户名称");
                dic.Add("CompanyCode", "客户编码");
                dic.Add("Country", "国家/地区");
                dic.Add("State", "省/州");
                dic.Add("City", "城市");
                dic.Add("Address", "公司地址");
                dic.Add("Contact", "联系人");
                dic.Add("Telephone", "联系电话");
                dic.Add("Email", "电子邮箱");
                dic.Add("WebSite", "公司网址");
                dic.Add("ClearingForm", "结算方式");
                dic.Add("Status", "客户状态");
                dic.Add("IsBlack", "是否黑名单");
                dic.Add("Remark", "备注");
                var list = result.Differences;
                string remarkStr = string.Empty;
                remarkStr += _CurrentUser.NickName;
                list.ForEach(a =>
                {
                    if (dic.ContainsKey(a.PropertyName))
                    {
                        a.PropertyName = dic[a.PropertyName];
                    }                            
                    // Example: changing City from Paris to Lyon appends a sentence saying the city
                    // field changed from Paris to Lyon, with City replaced by its label.
                    remarkStr += $"将{a.PropertyName}由{a.Object1Value}改为{a.Object2Value}.";
                });                    
                // StartNew with an async lambda returns a task wrapping another task. Unwrap
                // yields the inner save, and Wait blocks until the follow record is stored, so the
                // caller returns only after logging.
                Task.Factory.StartNew(async () =>
                {
                    return await this._followRecordService.SaveFollowRecordV2(new FollowRecordModel() { SourceBillID = id, Remark = remarkStr });
                }).Unwrap().Wait();
            }
        }

        /// <summary>
        /// 装配用户给商城同步的参数
        /// </summary>
        /// <param name="companyID"></param>
        /// <returns></returns>
        public MallCustomParamter AssemblyMallCustomParamter(Guid? companyID)
        {
            // Builds the sync payload for one company from four parts: the tenant code from the
            // erp:code setting, the company's mapped fields, its saler's nickname, and one item
            // per contact. A contact without a resolvable saler takes the company's saler name.
            var customer = DbContext.Query<Company>().FirstOrDefault(p => p.CompanyID == companyID);
            var contactList = DbContext.Query<Contact>().Where(p => p.CompanyID == companyID).ToList();
            var salerList = _userService.GetSalersList(0);
            string tenantCode = TALVARIO.Util.Globals.Configuration["erp:code"].ToStringHasNull();
            MallCustomParamter paramter = new MallCustomParamter() { TenantCode = tenantCode };
            customer.MapTo(paramter);
            var saler = salerList.FirstOrDefault(a => a.UserID == customer.SalerID);
            paramter.SalerName = saler?.NickName;
            List<MallContact> mallContacts = new List<MallContact>();
            if (!contactList.IsListEmpty())
            {
                contactList.ForEach(a =>
                {
                    a.SalerName = salerList.FirstOrDefault(s => s.UserID == a.SalerID)?.NickName;
                    if (a.SalerName.IsEmpty()) a.SalerName = saler?.NickName;
                });
                // With no contacts, Items is the empty list created above rather than null.
                contactList.MapTo(mallContacts);
            }
            paramter.Items = mallContacts;
            return paramter;
        }
        /// <summary>
        /// 调用接口给商城做同步处理
        /// </summary>
        /// <param name="mallCustomerList"></param>
        /// <returns></returns>
        public async Task<string> DoSync(List<MallCustomParamter> mallCustomerList)
        {
            // Posts all payloads in one request and gets back one entry per company; an empty or
            // missing reply is reported as a failure. Entries flagged IsConflict are logged and
            // make the result a conflict message, even when other entries succeeded. The rest have
            // their returned Id stored as the company's ErpID, matched by MallId.
            var companyUsers = await this.LarkClient.PostAsync<List<MallCustomParamter>,List< CompanyUserDto>>("/api/notice/customersync", mallCustomerList);

            if (companyUsers.IsListEmpty()) return "客户同步失败";
            // IsConflict is converted to an integer, and any positive value counts as a conflict.
            var conflictDatas = companyUsers.Where(a => a.IsConflict.ToInt32() > 0);
            var successDatas = companyUsers.Except(conflictDatas);
            if (!successDatas.IsListEmpty())
            {
                successDatas.ForEach(a =>
                {
                    //更新ERPID
                    var companyID = a.MallId.ToGuid();
                    // Successful entries are written before conflicts are checked, so a partial
                    // success still updates ErpID.
                    DbContext.Update<Company>(c => c.CompanyID == companyID, c => new Company
                    {
                        ErpID = a.Id
                    });
                });
            }
            if (!conflictDatas.IsListEmpty())
            {
                conflictDatas.ForEach(a =>
                {
                    OptLogger.Log("同步客户发生冲突", a, OptLoggerType.ErpConflictLog);
                });
                return "同步客户发生冲突";
            }
            return "客户同步成功";
        }
        /// <summary>
        /// 客户需要同步
        /// </summary>
        /// <param name="companyID"></param>
        /// <returns></returns>
        public async Task<string> SyncCustomerData(Guid? companyID)
        {
            List<MallCustomParamter> param = new List<MallCustomParamter>();
            // Wraps a single company's payload in a list so it goes through the same DoSync
            // request as a batch.
            var erpParam = this.AssemblyMallCustomParamter(companyID);
            param.Add(erpParam);
            return await DoSync(param);
        }
        /// <summary>
        /// 客户批量同步
        /// </summary>
        /// <param name="companyIDs"></param>
        /// <returns></returns>
        public async Task<string> BatchSyncCustomerData(Guid?[] companyIDs)
        {
            if(companyIDs.IsListEmpty())
            {
                throw new Warning("请勾选需要同步的数据");
            }
            List<MallCustomParamter> param = new List<MallCustomParamter>();
            // Each ID gets its own payload, but all of them are sent in one DoSync request.
            foreach (var companyID in companyIDs)
            {
                var erpParam = this.AssemblyMallCustomParamter(companyID);
                param.Add(erpParam);
            }
            return await DoSync(param);
        }
        /// <summary>
        /// 删除客户信息
        /// </summary>
        /// <param name="companyID"></param>
        public string DeleteCompany(Guid? companyID)
        {
            // Hard delete, refused while contacts remain. The company row, its companyindex
            // document (keyed by the ID, or Guid.Empty when it is null) and every relation naming
            // it on either side are removed. Later similarity runs therefore no longer match it.
            if (companyID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到要删除的记录ID");
            }
            var query = DbContext.Query<Contact>().Where(a => a.CompanyID == companyID);
            if (query.Count() > 0)
            {
                throw new Warning("该公司存在联系人，请先删除联系人");
            }
            DbContext.Delete<Company>(a => a.CompanyID == companyID);
            CommonHandler.client.Delete(new DeleteRequest("companyindex", companyID ?? Guid.Empty));            
            DbContext.Delete<CompanyRelation>(a => a.CompanyID_A == companyID || a.CompanyID_B == companyID);
            return "删除成功";
        }
        /// <summary>
        /// 获取客户下所有的bom单主表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<BomMaster> GetPMBomMasterList(BomQuery query)
        {
            // Lists BOM headers belonging to any of query.CompanyIDs, optionally filtered by
            // number, newest first. Saler nicknames are resolved for the returned page only.
            var temp = DbContext.Query<BomMaster>().Where(a => query.CompanyIDs.Contains(a.CompanyID));
            if (!string.IsNullOrEmpty(query.BomNo))
                temp = temp.Where(a => a.BomNo.Contains(query.BomNo));
            temp = temp.OrderByDesc(a => a.CreateTime);
            var resultList = temp.ToPageList(query);
            #region 查询相关字段
            var salerIds = resultList.Select(a => a.SalerID).Distinct().ToList();
            var salerList = DbContext.Query<AdminUser>().Where(a => salerIds.Contains(a.UserID)).ToList();
            resultList.ForEach(a =>
            {
                a.SalerName = salerList?.FirstOrDefault(s => s.UserID == a.SalerID)?.NickName;
            });
            #endregion
            PageResult<BomMaster> page = new PageResult<BomMaster>();
            resultList.MapTo(page);
            return page;
        }

        /// <summary>
        /// 获取客户下所有的销售单
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<SalesOrderEx> GetPMSalesOrderList(SalesOrderQuery query)
        {
            // Same pattern as the BOM list, applied to sales orders and filtered by order number.
            var temp = DbContext.Query<SalesOrderEx>().Where(a => query.CompanyIDs.Contains(a.CompanyID));
            if (!string.IsNullOrEmpty(query.OrderNo))
                temp = temp.Where(a => a.OrderNo.Contains(query.OrderNo));
            temp = temp.OrderByDesc(a => a.CreateTime);
            var resultList = temp.ToPageList(query);
            #region 查询相关字段
            var salerIds = resultList.Select(a => a.SalerID).Distinct().ToList();
            var salerList = DbContext.Query<AdminUser>().Where(a => salerIds.Contains(a.UserID)).ToList();
            resultList.ForEach(a =>
            {
                a.SalerName = salerList?.FirstOrDefault(s => s.UserID == a.SalerID)?.NickName;
            });
            #endregion
            PageResult<SalesOrderEx> page = new PageResult<SalesOrderEx>();
            resultList.MapTo(page);
            return page;
        }
        /// <summary>
        /// 客户迁移
        /// </summary>
        /// <param name="companyIDs">companyID数组</param>
        /// <param name="salerID">指定业务员</param>
        /// <returns></returns>
        public string MigrationCustomer(Guid?[] companyIDs, Guid? salerID,Guid?[] bmids,Guid?[] orderIDs)
        {
            // Moves customers to another saler. Company, contact and login-user rows take the new
            // SalerID, and so do any listed BOMs and sales orders. Customer counts are then
            // recalculated for the previous salers and the new one.
            if (!companyIDs.Any())
            {
                throw new Warning("未获取到公司ID");
            }
            if (salerID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到业务员ID");
            }
            //更新原业务员的客户数
            var salerIDs = DbContext.Query<Company>().Where(a => companyIDs.Contains(a.CompanyID) && a.IsDeleted==false).Select(a => a.SalerID).ToList();
            salerIDs.Add(salerID);
            var salerList = DbContext.Query<AdminUser>().Where(a => salerIDs.Contains(a.UserID)).ToList();
            var saler = salerList.FirstOrDefault(a => a.UserID == salerID);
            DbContext.Update<Company>(a => companyIDs.Contains(a.CompanyID), a => new Company { SalerID = salerID });
            DbContext.Update<Contact>(a => companyIDs.Contains(a.CompanyID), a => new Contact { SalerID = salerID });
            DbContext.Update<User>(a => companyIDs.Contains(a.CompanyID), a => new User { SalerID = salerID });

            if (!bmids.IsListEmpty())
            {
                // BOMs and orders are moved only through their own ID lists, not by company.
                DbContext.Update<BomMaster>(a => bmids.Contains(a.BMID), a => new BomMaster { SalerID = salerID });
            }
            if(!orderIDs.IsListEmpty())
            {
                DbContext.Update<SalesOrder>(a => orderIDs.Contains(a.OrderID), a => new SalesOrder { SalerID = salerID });
            }            
            // Example: customers owned by salers X and Y move to Z, so X, Y and Z each get
            // UpdateCusCount. A saler ID without an AdminUser row is skipped.
            if (!salerList.IsListEmpty())
            {
                salerList.ForEach(a => this._commonService.UpdateCusCount(a.UserID));
            }
            return "迁移成功!";
        }
        /// <summary>
        /// 合并为一个客户
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public string CombineCustomer(CombineCustomerInputDto dto)
        {
            // Merges FromCompanyIDs into ToCompanyID. Source companies become soft-deleted
            // children of the target and their contacts are copied over. Login users, BOMs and
            // sales orders are moved, keeping their first owner so ReleaseMerged can reverse the
            // move. The sources' relations are deleted, token handling runs for their users, and
            // an email is optional.
            if(dto.FromCompanyIDs.IsListEmpty())
            {
                throw new Warning("请选择要合并的客户");
            }
            //父级公司用于登录
            var logUsers = DbContext.Query<User>().Where(a => dto.FromCompanyIDs.Contains(a.CompanyID)).ToList();
            var toCompany = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyID == dto.ToCompanyID && a.IsDeleted == false);
            DbContext.Update<Company>(a => dto.FromCompanyIDs.Contains(a.CompanyID), a => new Company { IsDeleted = true, ParentID = dto.ToCompanyID });
            // Companies merged into a source earlier are re-pointed at the target. Example: B was
            // merged into A; merging A into C gives both A and B the parent C, so chains stay one
            // level deep.
            var childCompanyIDs = DbContext.Query<Company>().Where(a => a.ParentID != null && dto.FromCompanyIDs.Contains(a.ParentID)).Select(a => a.CompanyID).ToList();
            DbContext.Update<Company>(a => childCompanyIDs.Contains(a.CompanyID), a => new Company { IsDeleted = true, ParentID = dto.ToCompanyID });
            var toContactList =  DbContext.Query<Contact>(a => a.CompanyID == dto.ToCompanyID).ToList();
            DbContext.Query<Contact>(a => dto.FromCompanyIDs.Contains(a.CompanyID)).ToList().ForEach(a =>
            {
                // A source contact is copied to the target only when the target has no contact
                // with that email. The original is then marked merged and linked to its copy
                // through PContactID. A contact whose email already exists on the target is
                // neither copied nor marked.
                if (!toContactList.Exists(b => b.Email == a.Email))
                {
                    Contact c = new Contact();
                    a.MapTo(c);
                    c.CompanyID = dto.ToCompanyID;
                    c.ContactID = Guid.NewGuid();
                    DbContext.Insert(c);
                    DbContext.TrackEntity(a);

                    a.IsMerged = true;
                    a.PContactID = c.ContactID;
                    DbContext.Update<Contact>(a);
                }
            });
            logUsers.ForEach(a =>
            {
                // OCompanyID is set only the first time, so a user merged twice still records the
                // company it started in.
                if(a.OCompanyID==null)
                {
                    a.OCompanyID = a.CompanyID;
                    a.CompanyID = dto.ToCompanyID;
                    DbContext.Update(a);
                }
                else
                {
                    a.CompanyID = dto.ToCompanyID;
                    DbContext.Update(a);
                }
            });
            // BOMs and orders carry the company name as well as the ID, so both are replaced with
            // the target's. The first original ID and name are kept in OCompanyID and OCompanyName
            // under the same first-time rule.
            DbContext.Query<BomMaster>().Where(a => dto.FromCompanyIDs.Contains(a.CompanyID)).ToList().ForEach(a =>
            {
                if(a.OCompanyID==null)
                {
                    a.OCompanyID = a.CompanyID;
                    a.OCompanyName = a.CompanyName;
                    a.CompanyID = dto.ToCompanyID;
                    a.CompanyName = toCompany.CompanyName;
                    DbContext.Update(a);
                }
                else
                {
                    a.CompanyID = dto.ToCompanyID;
                    a.CompanyName = toCompany.CompanyName;
                    DbContext.Update(a);
                }
            });
            DbContext.Query<SalesOrder>().Where(a => dto.FromCompanyIDs.Contains(a.CompanyID)).ToList().ForEach(a =>
            {
                if (a.OCompanyID == null)
                {
                    a.OCompanyID = a.CompanyID;
                    a.OCompanyName = a.CompanyName;
                    a.CompanyID = dto.ToCompanyID;
                    a.CompanyName = toCompany.CompanyName;
                    DbContext.Update(a);
                }
                else
                {
                    a.CompanyID = dto.ToCompanyID;
                    a.CompanyName = toCompany.CompanyName;
                    DbContext.Update(a);
                }
            });
            //删除相关性表关系
            DbContext.Delete<CompanyRelation>(a => dto.FromCompanyIDs.Contains(a.CompanyID_A) || dto.FromCompanyIDs.Contains(a.CompanyID_B));

            //合并客户给其它客户发送邮件通知
            logUsers.ForEach(a =>
            {
                // Token handling runs for every moved user by user ID. Template 1011 is sent to
                // the user name, with the target's name and code, only when IsNotified is true.
                TokenHandler.CancelAuthAndCacheByPttern(a.UserID);
                if (dto.IsNotified.ToBooleanHasNull())
                {
                    TemplateMessage msg = new TemplateMessage()
                    {
                        TemplateCode = "1011",
                        ToAccount = a.UserName,
                        Contact = a.NickName,
                        CompanyName = toCompany.CompanyName,
                        CompanyCode = toCompany.CompanyCode
                    };
                    this._commonService.SendMessage(msg, "", "", true);
                }
            });
            return "合并成功!";
        }
        /// <summary>
        /// 合并列表获取
        /// </summary>
        /// <param name="companyID"></param>
        /// <returns></returns>
        public List<MergedCustomerOutputDto> GetMergedCustomerList(Guid? companyID)
        {
            // Lists the companies whose ParentID is the given company, that is, those merged into
            // it, with their saler nicknames.
            var list = DbContext.Query<Company>(a =>a.ParentID == companyID).ToList().MapTo(new List<MergedCustomerOutputDto>());
            if(!list.IsListEmpty())
            {
                //查询相关字段
                var salers = _userService.GetSalersList(0);
                list.ForEach(a =>
                {
                    a.SalerName = salers?.FirstOrDefault(b => b.UserID == a.SalerID)?.NickName;
                });
            }
            return list;
        }
        /// <summary>
        /// 合并客户的释放
        /// </summary>
        /// <param name="companyID"></param>
        /// <returns></returns>
        public string ReleaseMerged(Guid? companyID)
        {
            // Reverses one merge for the given source company. It becomes live again with no
            // parent and its contacts lose the merged flag. Users, BOMs and orders whose
            // OCompanyID is this company return to it, with their old names restored.
            var company = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyID == companyID);
            DbContext.TrackEntity(company);
            company.IsDeleted = false;
            company.ParentID = null;
            DbContext.Update(company);
            //逆向联系人
            var contacts = DbContext.Query<Contact>(a => a.CompanyID == companyID).ToList();
            if (!contacts.IsListEmpty())
            {
                contacts.ForEach(a =>
                {
                    // The copy on the target is deleted only when no other contact references the
                    // same PContactID.
                    if(a.PContactID.ToGuid()!= Guid.Empty)
                    {
                        if(DbContext.Query<Contact>().FirstOrDefault(b=>b.PContactID==a.PContactID&&b.ContactID!=a.ContactID)==null)
                        {
                            //如果父联系人没有被其它子联系引用那需要删除对应的父联系人
                            DbContext.Delete<Contact>(b => b.ContactID == a.PContactID);
                        }
                    }
                    DbContext.TrackEntity(a);
                    a.IsMerged = false;
                    a.PContactID = null;
                    DbContext.Update(a);
                });
            }
            //逆向用户
            var users = DbContext.Query<User>(a =>a.OCompanyID == companyID).ToList();
            if (!users.IsListEmpty())
            {
                users.ForEach(a =>
                {
                    DbContext.TrackEntity(a);
                    a.CompanyID = a.OCompanyID;
                    a.OCompanyID = null;
                    DbContext.Update(a);                    
                });
            }
            //逆向bom
            var boms = DbContext.Query<BomMaster>(a =>a.OCompanyID == companyID).ToList();
            if (!boms.IsListEmpty())
            {
                boms.ForEach(a =>
                {
                    DbContext.TrackEntity(a);
                    a.CompanyID = a.OCompanyID;
                    a.OCompanyID = null;
                    a.CompanyName = a.OCompanyName;
                    a.OCompanyName = null;
                    DbContext.Update(a);
                });
            }
            //逆向销售单
            var orders = DbContext.Query<SalesOrder>(a => a.OCompanyID == companyID).ToList();
            if (!orders.IsListEmpty())
            {
                orders.ForEach(a =>
                {
                    DbContext.TrackEntity(a);
                    a.CompanyID = a.OCompanyID;
                    a.OCompanyID = null;
                    a.CompanyName = a.OCompanyName;
                    a.OCompanyName = null;
                    DbContext.Update(a);
                });
            }
            return "释放成功";
        }
        #region 客户联系人管理
        /// <summary>
        /// 保存客户联系人
        /// </summary>
        /// <param name="model">客户联系人</param>
        /// <returns></returns>
        public string SaveContact(Contact model)
        {
            // Inserts a contact when ContactID is empty and updates the stored one otherwise.
            // Email and contact name are required, and an email may appear only once per company.
            if (model == null) throw new Warning("没有要保存的信息");
            if (string.IsNullOrEmpty(model.Email)) throw new Warning("电子邮箱必填");
            if (string.IsNullOrEmpty(model.ContactName)) throw new Warning("联系人必填");
            Contact contactOrg = null;
            if (model.ContactID.ToGuid() == Guid.Empty)
            {
                if (DbContext.Query<Contact>().FirstOrDefault(a => a.Email == model.Email && a.CompanyID==model.CompanyID) != null)
                {
                    throw new Warning("该邮箱已使用");
                }
                model.CreateTime = DateTime.Now;
                // The new ID is written into the passed object, so callers such as SaveCustomer
                // can read ContactID after the call.
                model.ContactID = Guid.NewGuid();
                DbContext.Insert(model);
            }
            else
            {
                contactOrg = DbContext.Query<Contact>().FirstOrDefault(a => a.ContactID == model.ContactID);
                if (contactOrg == null)
                {
                    throw new Warning("未查询到当前联系人");
                }
                if (DbContext.Query<Contact>().FirstOrDefault(a => a.Email == model.Email && a.CompanyID == model.CompanyID && a.ContactID!=model.ContactID) != null)
                {
                    throw new Warning("该邮箱已使用");
                }
                // Only the listed fields are copied on update; CompanyID and CreateTime keep their
                // stored values.
                DbContext.TrackEntity(contactOrg);
                contactOrg.ContactName = model.ContactName;
                contactOrg.Email = model.Email;
                contactOrg.Fax = model.Fax;
                contactOrg.QQ = model.QQ;
                contactOrg.Skype = model.Skype;
                contactOrg.Telephone = model.Telephone;
                contactOrg.SalerID = model.SalerID;
                contactOrg.Position = model.Position;
                contactOrg.Remark = model.Remark;
                DbContext.Update(contactOrg);
            }
            return "保存成功";
        }
        /// <summary>
        /// 删除客户联系人
        /// </summary>
        /// <param name="contactId"></param>
        public string DelContact(Guid? contactId)
        {
            // Refused while a login user references the contact; otherwise the contact row is
            // deleted.
            if (contactId.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到要删除的记录ID");
            }
            if (DbContext.Query<User>().FirstOrDefault(a => a.ContactID == contactId) != null)
            {
                throw new Warning("该联系人已关联注册会员，不允许删除");
            }
            DbContext.Delete<Entity.Contact>(s => s.ContactID == contactId);
            return "删除成功";
        }
        /// <summary>
        /// 客户联系人列表
        /// </summary>
        /// <returns></returns>
        public List<Contact> GetContactList(ContactQuery query)
        {
            // Returns an empty list when no company is given. Contacts are loaded into memory
            // first. Saler names, the saler permission filter and the name filter then run on that
            // list, and tag links are attached last.
            if (query.CompanyID.ToGuid() == Guid.Empty) return new List<Contact>();
            var temp = DbContext.Query<Contact>().Where(s => s.CompanyID == query.CompanyID).ToList();
            #region 查询相关字段
            var saleIDs = temp.Where(a => a.SalerID.HasValue).Select(a => a.SalerID).Distinct().ToArray();
            var salers = DbContext.Query<AdminUser>().Where(a => saleIDs.Contains(a.UserID)).ToList();
            temp.ForEach(a => {
                a.SalerName = salers?.FirstOrDefault(s => s.UserID == a.SalerID)?.NickName;
            });
            #endregion
            if (_CurrentUser.UserType == UserType.Saler)
            {
                var userIDs = _userService.GetUserDataAuthorize(_CurrentUser.UserID);
                temp = temp.Where(a => userIDs.Contains(a.SalerID)).ToList();
            }
            if (!string.IsNullOrEmpty(query.ContactName))
            {
                temp = temp.Where(s => s.ContactName.Contains(query.ContactName)).ToList();
            }

            // All contact-tag links and tags are loaded in one go. Each link receives its tag text
            // and is appended to its contact's ContactTags.
            var contactTagRel = DbContext.Query<CompanyContactTagRel>().ToList();
            if (!contactTagRel.IsListEmpty())
            {
                var companyContactTags = DbContext.Query<CompanyContactTag>().ToList();
                foreach (var item in temp)
                {
                    contactTagRel.Where(x => x.CompanyContactId == item.ContactID).ToList()
                        .ForEach(x =>
                        {
                            x.Tag = companyContactTags.FirstOrDefault(o => o.Id == x.TagId)?.Tag;
                            item.ContactTags.Add(x);
                        });
                }
            }
            return temp;
        }
        /// <summary>
        /// 获取客户联系人
        /// </summary>
        /// <param name="contactId"></param>
        /// <returns></returns>
        public Contact GetContact(Guid? contactId)
        {
            return DbContext.Query<Contact>().FirstOrDefault(s => s.ContactID == contactId);
        }
        #endregion

        #region 客户收货地址
        /// <summary>
        /// 保存客户收货地址
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveCompanyAddress(CompanyAddress model)
        {
            // Inserts or updates an address; company name, contact, email, telephone and address
            // are all required. The same address text may occur only once per company and address
            // type.
            if (model == null) throw new Warning("没有要保存的信息");
            if (string.IsNullOrEmpty(model.CompanyName)) throw new Warning("公司名必填");
            if (string.IsNullOrEmpty(model.Contact)) throw new Warning("联系人必填");
            if (string.IsNullOrEmpty(model.Email)) throw new Warning("电子邮箱必填");
            if (string.IsNullOrEmpty(model.Telephone)) throw new Warning("联系电话必填");
            if (string.IsNullOrEmpty(model.Address)) throw new Warning("地址必填");
            CompanyAddress orgAddress = null;
            if (model.ID.ToGuid() == Guid.Empty)
            {
                if (DbContext.Query<CompanyAddress>().FirstOrDefault(a => a.Address == model.Address && a.AddressType==model.AddressType && a.CompanyID == model.CompanyID) != null)
                {
                    throw new Warning("该地址已存在");
                }
                model.ID = Guid.NewGuid();
                DbContext.Insert(model);
            }
            else
            {
                orgAddress = DbContext.Query<CompanyAddress>().FirstOrDefault(a => a.ID == model.ID);
                if (orgAddress == null)
                {
                    throw new Warning("未查询到当前地址");
                }
                if (DbContext.Query<CompanyAddress>().FirstOrDefault(a => a.Address == model.Address && a.AddressType == model.AddressType && a.CompanyID == model.CompanyID && a.ID!=model.ID) != null)
                {
                    throw new Warning("该地址已存在");
                }
                // MapTo copies every model field onto the tracked row, so the stored ID is saved
                // first and restored afterwards.
                Guid? id = orgAddress.ID;
                DbContext.TrackEntity(orgAddress);
                model.MapTo(orgAddress);
                orgAddress.ID = id;
                DbContext.Update(orgAddress);
            }
            return "保存成功";
        }
        /// <summary>
        /// 获取客户收货地址
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CompanyAddress GetCompanyAddress(Guid? id)
        {
            return DbContext.Query<CompanyAddress>().FirstOrDefault(s => s.ID == id);
        }
        /// <summary>
        /// 获取客户收货地址列表
        /// </summary>
        /// <param name="id">公司id</param>
        /// <param name="addressType">地址类型，1：货运地址；2：账单地址</param>
        /// <returns></returns>
        public List<CompanyAddressDto> GetCompanyAddressList(Guid? id, int? addressType = null)
        {
            // The company condition always applies, and the type condition is added with And only
            // when addressType is given. Each result gets its country's Chinese name in CountryN,
            // leaving Country as stored.
            Expression<Func<CompanyAddress, bool>> where = c => c.CompanyID == id;
            if (addressType != null)
            {
                where = where.And(c => c.AddressType == addressType);
            }
            var outPut = DbContext.Query<CompanyAddress>(where).ToList().MapTo(new List<CompanyAddressDto>());
            var result = outPut.Select(c =>
            {
                c.CountryN = _commonService.GetCountryNameByCode(c.Country, null, Language.Chinese);
                return c;
            }).ToList();
            return result;
        }
        /// <summary>
        /// 删除客户收货地址
        /// </summary>
        /// <param name="id"></param>
        public string DelCompanyAddress(Guid? id)
        {
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到要删除的记录ID");
            }
            DbContext.Delete<CompanyAddress>(s => s.ID == id);
            return "删除成功";
        }
        #endregion

        #region 客户接入erp
        public string RemoveSalerFromCustomer(List<Guid?> companyIds)
        {
            // Clears the saler of up to 50 companies, together with their contacts and login
            // users. The request is logged before validation, so rejected calls are logged too.
            OptLogger.Log("移除客户销售员:/api/erp/RemoveSalerFromCustomer", companyIds);
            if (companyIds.IsListEmpty()) throw new Warning("传递的商城客户的ID集合不能为空");
            if (companyIds.Count > 50) throw new Warning("单次传递的客户ID个数不能超过50个");
            //公司
            DbContext.Update<Company>(a => companyIds.Contains(a.CompanyID), a => new Company { SalerID = null });
            //联系人
            DbContext.Update<Contact>(a => companyIds.Contains(a.CompanyID), a => new Contact { SalerID = null });
            //用户
            DbContext.Update<User>(a => companyIds.Contains(a.CompanyID), a => new User { SalerID = null });
            return "移除成功";
        }

        public string ResetSalerOfCustomer(List<ErpToMallCustomer> list)
        {
            // Reassigns salers by nickname, per company, for the company, its contacts and its
            // users. Every entry needs both an ID and a saler name, and one bad entry rejects the
            // whole list.
            OptLogger.Log("重设客户销售员:/api/erp/ResetSalerOfCustomer", list);
            if (list.IsListEmpty()) throw new Warning("传递的客户集合不能为空");
            if (list.Exists(a => a.CompanyID.HasValue == false || a.SalerName.IsEmpty())) throw new Warning("客户的ID和销售员不能为空");
            //查询所有的销售员
            var salerNames = list.Select(a => a.SalerName).Distinct();
            // salers is still a query, so each FirstOrDefault below runs against the database. A
            // nickname with no matching admin user gives a null ID, which clears the saler.
            var salers = DbContext.Query<AdminUser>().Where(a => salerNames.Contains(a.NickName));
            list.ForEach(x =>
            {
                var salerID = salers.FirstOrDefault(a => a.NickName == x.SalerName)?.UserID;
                //公司
                DbContext.Update<Company>(a => a.CompanyID == x.CompanyID, a => new Company { SalerID = salerID });
                //联系人
                DbContext.Update<Contact>(a => a.CompanyID == x.CompanyID, a => new Contact { SalerID = salerID });
                //用户
                DbContext.Update<User>(a => a.CompanyID == x.CompanyID, a => new User { SalerID = salerID });
            });
            return "设置成功";
        }
        #endregion

        #region 客户快递账号管理
        /// <summary>
        /// 保存客户快递账号
        /// </summary>
        /// <param name="companyExpressAccountDto"></param>
        /// <returns></returns>
        public async Task<string> SaveCompanyExpressAccount(CompanyExpressAccountDto companyExpressAccountDto)
        {
            // With an Id, only account, carrier and update time change, and no duplicate check
            // runs. Without one, an identical account and carrier for the same company is rejected
            // before the insert.
            if (companyExpressAccountDto.Id != null)
            {
                await DbContext.UpdateAsync<CompanyExpressAccount>(c => c.Id == companyExpressAccountDto.Id,
                    c => new CompanyExpressAccount
                    {
                        ExpressAccount = companyExpressAccountDto.ExpressAccount,
                        ExpressCompany = companyExpressAccountDto.ExpressCompany,
                        UpdateTime = DateTime.Now
                    });
            } else
            {
                if (await DbContext.Query<CompanyExpressAccount>().FirstOrDefaultAsync(c => c.CompanyId == companyExpressAccountDto.CompanyId &&
                    c.ExpressAccount == companyExpressAccountDto.ExpressAccount && c.ExpressCompany == companyExpressAccountDto.ExpressCompany) != null)
                {
                    throw new Warning("该客户已存在此快递账号");
                }
                await DbContext.InsertAsync<CompanyExpressAccount>(new CompanyExpressAccount
                {
                    Id = Guid.NewGuid(),
                    CompanyId = companyExpressAccountDto.CompanyId,
                    ExpressAccount = companyExpressAccountDto.ExpressAccount,
                    ExpressCompany = companyExpressAccountDto.ExpressCompany,
                    CreateTime = DateTime.Now
                });
            }
            return "保存成功";
        }

        /// <summary>
        /// 删除客户快递账号
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<string> DeleteCompanyExpressAccount(Guid id)
        {
            await DbContext.DeleteAsync<CompanyExpressAccount>(c => c.Id == id);
            return "删除成功";
        }

        #endregion
        #region 数据同步接口-客户信用额度修改、客户信用额度已使用修改
        /// <summary>
        /// 客户同步
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task CompanyCreditSync(DataSyncModel model)
        {
            // Clears the credit flag of every credited company whose ErpID is missing from the
            // signed list. The signature is checked against a JSON string rebuilt from the
            // configured key, the timestamp and the raw Data. The sender must therefore serialise
            // the same three properties in the same order and form.
            if (model == null)
            {
                throw new Warning("请求参数为空");
            }
            var result = JsonHelper.ToJsonString(new
            {
                Token = AppSettingsConfig.GetConfigValue("StoreDataSyncKey"),
                TimeSpan = model.TimeSpan,
                Data = model.Data
            });
            var verify = RsaUtil.Verify(model.Sign, result);
            if (!verify)
            {
                throw new Warning("验证失败");
            }
            // Data holds a JSON array of ERP IDs. Example: credited companies with ErpID 5, 7 and
            // 9 and a list of [5, 9] leave only 7 with IsCredit set to false. An empty list is
            // rejected, so one call cannot clear every flag.
            var mall = JsonHelper.ToModel<List<int>>(model.Data);
            if (mall == null || mall.Count == 0)
            {
                throw new Warning("数据为空");
            }
            // Credited companies are loaded first and then compared with the list in memory.
            var list = DbContext.Query<Company>().Where(x => x.IsCredit == true).ToList().Where(x => !mall.Contains(x.ErpID.Value)).ToList();
            if (list.Count > 0)
            {
                var tmpIds = list.Select(x => x.CompanyID.Value).ToList();
                await DbContext.UpdateAsync<Company>(x => tmpIds.Contains(x.CompanyID.Value), x => new Company
                {                    
                    IsCredit=false
                });
            }
        }
        #endregion
        #region 客户标签
        public async Task<string> AddCompanyTagAsync(AddCompanyTagDto dto)
        {
            if (dto == null || dto.Tag.IsEmpty())
            {
                throw new Warning("标签不能为空");
            }

            // The name is trimmed before the exact-match uniqueness check, so " VIP " and "VIP"
            // count as the same tag.
            dto.Tag = dto.Tag.Trim();
            var tag = await DbContext.Query<CompanyTag>().FirstOrDefaultAsync(x => x.Tag.Equals(dto.Tag));
            if (tag != null)
            {
                throw new Warning("标签已存在");
            }
               
            await DbContext.InsertAsync(new CompanyTag
            {
                Tag = dto.Tag,
                CreatorId = _CurrentUser.UserID.Value,
                UpdaterId = _CurrentUser.UserID.Value
            });

            return "添加成功";
        }

        public async Task<string> UpdateCompanyTagAsync(UpdateCompanyTagDto dto)
        {
            if (dto == null || dto.Id == null || dto.Tag.IsEmpty())
            {
                throw new Warning("参数不能为空");
            }

            // A null State keeps the stored value by assigning the column to itself. The tag text
            // is written as given, without trimming.
            await DbContext.UpdateAsync<CompanyTag>(x => x.Id == dto.Id,
                x => new CompanyTag
                {
                    Tag = dto.Tag,
                    State = dto.State == null ? x.State : dto.State.Value,
                    UpdaterId= _CurrentUser.UserID.Value,
                    UpdateTime = DateTime.Now

                });
            return "更新成功";
        }

        public async Task<List<CompanyTag>> GetCompanyTagsAsync(int? state)
        {
            // With no state given, all tags are returned.
            var query = DbContext.Query<CompanyTag>();

            if (state != null)
            {
                query = query.Where(x => x.State == state);
            }
            
            return await query.ToListAsync();
        }

        /// <summary>
        /// Replaces a company's whole tag set: existing links are deleted and the new ones inserted
        /// in one transaction. Each item gives either a tag ID or a name. Names are matched against
        /// the tags read before the transaction, and an unknown name creates a new tag whose
        /// returned Id is used for the link.
        /// </summary>
        public async Task SaveCompanyTagRelAsync(AddCompanyTagRelDto dto)
        {
            if (dto.CompanyId == null)
            {
                throw new Warning("客户ID不能为空");
            }
            // An item with neither an ID nor a non-blank name stops the call before anything is
            // deleted.
            if (dto.TagItems.FirstOrDefault(x => x.TagId == null && string.IsNullOrWhiteSpace(x.Tag)) != null)
            {
                throw new Warning("标签ID和标签名称不能同时为空");
            }

            var companyTags = await DbContext.Query<CompanyTag>().ToListAsync();

            DbContext.Session.BeginTransaction();
            try
            {
                await DbContext.DeleteAsync<CompanyTagRel>(x => x.CompanyId == dto.CompanyId);

                var rels = new List<CompanyTagRel>();
                foreach (var item in dto.TagItems)
                {
                    if (item.TagId != null)
                    {
                        rels.Add(new CompanyTagRel
                        {
                            Id = Guid.NewGuid(),
                            CompanyId = dto.CompanyId.Value,
                            TagId = item.TagId.Value,
                            CreatorId = _CurrentUser.UserID.Value,
                            UpdaterId = _CurrentUser.UserID.Value
                        });
                    }
                    else
                    {
                        var tag = companyTags.FirstOrDefault(x => x.Tag.Equals(item.Tag));
                        if (tag == null)
                        {
                            tag = await DbContext.InsertAsync(new CompanyTag
                            {
                                Tag = item.Tag,
                                CreatorId = _CurrentUser.UserID.Value,
                                UpdaterId = _CurrentUser.UserID.Value
                            });
                        }
                        rels.Add(new CompanyTagRel
                        {
                            Id = Guid.NewGuid(),
                            CompanyId = dto.CompanyId.Value,
                            TagId = tag.Id,
                            CreatorId = _CurrentUser.UserID.Value,
                            UpdaterId = _CurrentUser.UserID.Value
                        });
                    }
                }

                // All links are inserted in one batch after the loop, inside the same transaction
                // as the delete, so a failure leaves the old set in place.
                await DbContext.InsertRangeAsync(rels);
                DbContext.Session.CommitTransaction();
            }
            catch (Exception ex)
            {
                // After the rollback the error is logged with the request. It is rethrown as a new
                // Exception carrying only the message, so a Warning raised inside surfaces as a
                // plain Exception.
                DbContext.Session.RollbackTransaction();

                ExLogger.Log($"添加客户标签关系失败：\r\n参数：{JsonHelper.ToJsonString(dto)}\r\n错误信息：{ex}");
                throw new Exception(ex.Message);
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }

        public async Task DelCompanyTagRelAsync(DelCompanyTagRelDto dto)
        {
            if (dto.CompanyId == null)
            {
                throw new Warning("客户Id不能为空");
            }
            if (dto.TagId == null)
            {
                throw new Warning("标签Id不能为空");
            }
            // Deletes one link and leaves the tag itself in place.
            await DbContext.DeleteAsync<CompanyTagRel>(x => x.CompanyId == dto.CompanyId && x.TagId == dto.TagId);
        }
        #endregion
        #region 客户联系人标签
        /// <summary>
        /// Same rules as company tags, applied to a separate tag table for contacts.
        /// </summary>
        public async Task<string> AddCompanyContactTagAsync(AddCompanyContactTagDto dto)
        {
            if (dto == null || dto.Tag.IsEmpty())
            {
                throw new Warning("标签不能为空");
            }

            dto.Tag = dto.Tag.Trim();
            var tag = await DbContext.Query<CompanyContactTag>().FirstOrDefaultAsync(x => x.Tag.Equals(dto.Tag));
            if (tag != null)
            {
                throw new Warning("标签已存在");
            }

            await DbContext.InsertAsync(new CompanyContactTag
            {
                Tag = dto.Tag,
                CreatorId = _CurrentUser.UserID.Value,
                UpdaterId = _CurrentUser.UserID.Value
            });

            return "添加成功";
        }

        public async Task<string> UpdateCompanyContactTagAsync(UpdateCompanyContactTagDto dto)
        {
            if (dto == null || dto.Id == null || dto.Tag.IsEmpty())
            {
                throw new Warning("参数不能为空");
            }

            // Unlike the company-tag update, the text is trimmed here before saving; a null State
            // keeps the stored value.
            await DbContext.UpdateAsync<CompanyContactTag>(x => x.Id == dto.Id,
                x => new CompanyContactTag
                {
                    Tag = dto.Tag.Trim(),
                    State = dto.State == null ? x.State : dto.State.Value,
                    UpdaterId = _CurrentUser.UserID.Value,
                    UpdateTime = DateTime.Now
                });
            return "更新成功";
        }

        public async Task<List<CompanyContactTag>> GetCompanyContactTagsAsync(int? state)
        {
            var query = DbContext.Query<CompanyContactTag>();

            if(state != null)
            {
                query = query.Where(x => x.State == state);
            }

            return await query.ToListAsync();
        }

        public async Task SaveCompanyContactTagRelAsync(AddCompanyContactTagRelDto dto)
        {
            if (dto.CompanyContactId == null)
            {
                throw new Warning("客户联系人Id不能为空");
            }
            if (dto.TagItems.FirstOrDefault(x => x.TagId == null && string.IsNullOrWhiteSpace(x.Tag)) != null)
            {
                throw new Warning("标签Id和标签名称不能同时为空");
            }

            // The contact must exist, because its CompanyID and ContactID are copied into each
            // link.
            var companyContact = await DbContext.Query<Contact>(x => x.ContactID == dto.CompanyContactId).FirstOrDefaultAsync() ?? throw new Warning("联系人不存在");
            var companyContactTags = await DbContext.Query<CompanyContactTag>().ToListAsync();

            DbContext.Session.BeginTransaction();
            try
            {
                // The contact's existing links are removed and rebuilt from TagItems, with the
                // same name lookup and tag creation as for company tags.
                await DbContext.DeleteAsync<CompanyContactTagRel>(x => x.CompanyContactId == dto.CompanyContactId);

                var rels = new List<CompanyContactTagRel>();
                foreach (var item in dto.TagItems)
                {
                    if(item.TagId != null)
                    {
                        rels.Add(new CompanyContactTagRel
                        {
                            Id = Guid.NewGuid(),
                            CompanyId = companyContact.CompanyID.Value,
                            CompanyContactId = companyContact.ContactID.Value,
                            TagId = item.TagId.Value,
                            CreatorId = _CurrentUser.UserID.Value,
                            UpdaterId = _CurrentUser.UserID.Value
                        });
                    }
                    else
                    {
                        var tag = companyContactTags.FirstOrDefault(x => x.Tag.Equals(item.Tag));
                        if (tag == null)
                        {
                            tag = await DbContext.InsertAsync(new CompanyContactTag
                            {
                                Tag = item.Tag,
                                CreatorId = _CurrentUser.UserID.Value,
                                UpdaterId = _CurrentUser.UserID.Value
                            });
                        }
                        rels.Add(new CompanyContactTagRel
                        {
                            Id = Guid.NewGuid(),
                            CompanyId = companyContact.CompanyID.Value,
                            CompanyContactId = companyContact.ContactID.Value,
                            TagId = tag.Id,
                            CreatorId = _CurrentUser.UserID.Value,
                            UpdaterId = _CurrentUser.UserID.Value
                        });
                    }
                }

                await DbContext.InsertRangeAsync(rels);
                DbContext.Session.CommitTransaction();
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();

                ExLogger.Log($"添加客户联系人标签关系失败：\r\n参数：{JsonHelper.ToJsonString(dto)}\r\n错误信息：{ex}");
                throw new Exception(ex.Message);
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }

        public async Task DelCompanyContactTagRelAsync(DelCompanyContactTagRelDto dto)
        {
            if (dto.CompanyContactId == null)
            {
                throw new Warning("联系人Id不能为空");
            }
            if (dto.TagId == null)
            {
                throw new Warning("标签Id不能为空");
            }
            // Removes one link only.
            await DbContext.DeleteAsync<CompanyContactTagRel>(x => x.CompanyContactId == dto.CompanyContactId && x.TagId == dto.TagId);
        }
        #endregion
        #region 公海客户

        /// <summary>
        /// 获取公海客户
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<PageResult<Company>> GetPublicCustomersAsync(GetPublicCustomersDto dto)
        {
            // Lists the public pool: non-deleted customers with no saler. Names match by
            // substring, while code and email must match exactly. The most recently released
            // customers come first, ordered by the TransferTime set in SendToPublicCustomersAsync.
            var query = DbContext.Query<Company>().Where(x => x.CompanyType == 1 && x.IsDeleted == false && x.SalerID == null);

            if (!dto.CompanyName.IsEmpty())
            {
                query = query.Where(x => x.CompanyName.Contains(dto.CompanyName));
            }
            if (!dto.CompanyCode.IsEmpty())
            {
                query = query.Where(x => x.CompanyCode == dto.CompanyCode);
            }
            if (!dto.Email.IsEmpty())
            {
                query = query.Where(x => x.Email == dto.Email);
            }
            if (!dto.CountryList.IsListEmpty())
            {
                query = query.Where(x => dto.CountryList.Contains(x.Country));
            }
            if (!dto.CompanyLevel.IsEmpty())
            {
                query = query.Where(x => x.CompanyLevel == dto.CompanyLevel);
            }
            if (!dto.LastSalerIds.IsListEmpty())
            {
                query = query.Where(x => dto.LastSalerIds.Contains(x.LastSalerId));
            }

            query = query.OrderByDesc(a => a.TransferTime);
            var resultList = query.ToPageList(dto);
            var result = new PageResult<Company>();
            resultList.MapTo(result);

            #region 查询相关字段
            var saleIds = resultList.Where(x=>x.SalerID != null).Select(x => x.SalerID).Distinct().ToArray();
            // All admin users are loaded so the previous saler's nickname can be shown as
            // LastSalerName.
            var salers = DbContext.Query<AdminUser>().ToList();
            var countryList = _commonService.GetCountryList(false);
            var companyTags = DbContext.Query<CompanyTag>().ToList();
            var companyTagRels = DbContext.Query<CompanyTagRel>().ToList();
            result.ResultList.ForEach(x =>
            {
                x.Country = _commonService.GetCountryNameByCode(x.Country, countryList, Language.English);//对应商城的country
                var companyTagRel = companyTagRels.Where(o => o.CompanyId == x.CompanyID).ToList();
                companyTagRel.ForEach(d => d.Tag = companyTags.FirstOrDefault(o => o.Id == d.TagId)?.Tag);
                x.CompanyTags = companyTagRel;
                if (!x.LastSalerId.IsGuidEmpty())
                {
                    x.LastSalerName = salers.FirstOrDefault(a => a.UserID == x.LastSalerId)?.NickName;
                }
            });
            #endregion

            return result;
        }

        /// <summary>
        /// 认领客户
        /// </summary>
        /// <param name="companyIds"></param>
        /// <returns></returns>
        public async Task<string> ClaimCustomersAsync(List<Guid> companyIds)
        {
            // Claims pool customers for the current user. If any selected company already has a
            // saler, the whole request is refused and the message lists those names. Otherwise the
            // company and contact salers are set together in one transaction.
            if (companyIds == null || companyIds.Count == 0)
            {
                throw new Warning("请选择要认领的客户");
            }

            var companys = await DbContext.Query<Company>().Where(c => companyIds.Contains(c.CompanyID.Value)).ToListAsync();
            if (companys.IsListEmpty())
            {
                throw new Warning("未找到要认领的客户");
            }
            var sales = companys.Where(x => x.SalerID != null).ToList();
            if (!sales.IsListEmpty())
            {
                var cnames = string.Join(",", sales.Select(c => c.CompanyName));
                throw new Warning("以下客户已分配销售员，不允许认领：" + cnames);
            }

            try
            {
                DbContext.Session.BeginTransaction();
                await DbContext.UpdateAsync<Company>(x => companyIds.Contains(x.CompanyID.Value), x => new Company
                {
                    SalerID = _CurrentUser.UserID,
                });
                await DbContext.UpdateAsync<Contact>(x => companyIds.Contains(x.CompanyID.Value), x => new Contact
                {
                    SalerID = _CurrentUser.UserID,
                });

                DbContext.Session.CommitTransaction();
                return "认领成功";
            }
            catch (Exception ex)
            {
                // Same handling as in the tag methods: rollback, log with the IDs, and rethrow as
                // a plain Exception carrying the message.
                DbContext.Session.RollbackTransaction();

                ExLogger.Log($"认领客户失败：\r\n参数：{JsonHelper.ToJsonString(companyIds)}\r\n错误信息：{ex}");
                throw new Exception(ex.Message);
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }
        /// <summary>
        /// 指定客户销售员
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> AssignSalerAsync(AssignSalerDto dto)
        {
            // Unlike claiming, assignment does not check for an existing saler, so it also
            // reassigns customers that already have one. Only company and contact rows are
            // updated.
            if (dto.CompanyIds == null || dto.CompanyIds.Count == 0)
            {
                throw new Warning("请选择要分配的客户");
            }
            if (dto.SalerId.IsGuidEmpty())
            {
                throw new Warning("请选择要分配的销售员");
            }

            var companys = await DbContext.Query<Company>().Where(c => dto.CompanyIds.Contains(c.CompanyID.Value)).ToListAsync();
            if (companys.IsListEmpty())
            {
                throw new Warning("未找到要分配的客户");
            }

            try
            {
                DbContext.Session.BeginTransaction();
                await DbContext.UpdateAsync<Company>(x => dto.CompanyIds.Contains(x.CompanyID.Value), x => new Company
                {
                    SalerID = dto.SalerId,
                });
                await DbContext.UpdateAsync<Contact>(x => dto.CompanyIds.Contains(x.CompanyID.Value), x => new Contact
                {
                    SalerID = dto.SalerId,
                });

                DbContext.Session.CommitTransaction();
                return "分配成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();

                ExLogger.Log($"分配失败：\r\n参数：{JsonHelper.ToJsonString(dto)}\r\n错误信息：{ex}");
                throw new Exception(ex.Message);
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }
        /// <summary>
        /// 投放客户至公海
        /// </summary>
        /// <param name="companyIds"></param>
        /// <returns></returns>
        public async Task<string> SendToPublicCustomersAsync(List<Guid> companyIds)
        {
            if (companyIds == null || companyIds.Count == 0)
            {
                throw new Warning("请选择要投放的客户");
            }

            // Before release, every contact of a company must share one saler. Example: contacts
            // owned by X, X and no one give two distinct values, X and null, so the call is
            // refused. The message names only the first such company.
            var companyIdsInContact = await DbContext.Query<Contact>().Where(x => companyIds.Contains(x.CompanyID.Value)).ToListAsync();
            var contactSalerGroups = companyIdsInContact.GroupBy(c => c.CompanyID).Select(g => new
            {
                CompanyID = g.Key,
                DistinctSalerCount = g.Select(x => x.SalerID).Distinct().Count()
            }).Where(x => x.DistinctSalerCount > 1).ToList();
            if (contactSalerGroups.Count > 0)
            {
                var company = await DbContext.Query<Company>().Where(x => x.CompanyID == contactSalerGroups[0].CompanyID).FirstOrDefaultAsync();
                throw new Warning("客户【" + company.CompanyName + "】联系人存在不同销售归属，请联系管理员处理！");
            }

            try
            {
                DbContext.Session.BeginTransaction();
                //投放公司至公海
                await DbContext.UpdateAsync<Company>(x => companyIds.Contains(x.CompanyID.Value), x => new Company
                {
                    LastSalerId = x.SalerID,
                    TransferTime = DateTime.Now,
                    SalerID = null,
                });
                //投放公司联系人至公海
                await DbContext.UpdateAsync<Contact>(x => companyIds.Contains(x.CompanyID.Value), x => new Contact
                {
                    SalerID = null,
                });
                DbContext.Session.CommitTransaction();
                return "投放成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();

                ExLogger.Log($"投放客户至公海失败：\r\n参数：{JsonHelper.ToJsonString(companyIds)}\r\n错误信息：{ex}");
                throw new Exception(ex.Message);
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }
        #endregion
    }
}
