/*
 * Handles RFQ bills, each made of one BomMaster header and its BomDetail rows, from storefront
 * submission through quoting and ERP updates. SaveRFQ validates the form, resolves or creates the
 * company, contact and user, and writes the master and details in one transaction. It then sends
 * templated messages and publishes a signed sync message to RabbitMQ, falling back to chatService
 * when publishing fails. Quote methods edit the Quote* fields on detail rows; SureQuote and
 * PushRFQData then call UpdateMasterQuoteStatus to recount rows and set the master's QuoteStatus.
 * Reads are scoped by _CurrentUser: storefront lists by creator, ERP lists by the saler IDs
 * authorized for a 销售员.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BELRIVEL.Entity;
using TALVARIO.Log;
using TALVARIO.Util;
using TALVARIO.AutoMapper;
using Chloe;
using Valrelio.Entity;
using BELRIVEL.Entity.ViewModels;
using BELRIVEL.Utility;
using BELRIVEL.Domain.ViewServices.OrderMessageSync;
using TALVARIO.DB;
using Newtonsoft.Json;

namespace BELRIVEL.Domain
{
    /// <summary>
    /// Uses inherited members such as DbContext, _CurrentUser, busContext and _REGSITE.
    /// _CurrentUser is null for anonymous storefront callers, and that null is what sends SaveRFQ
    /// into its guest branch and lifts the creator filter in GetBomList.
    /// </summary>
    public class RFQService : AppServiceBase, IRFQService
    {
        #region Property/Setter

        /// <summary>
        /// Used for company blacklist checks, country code lookup, saler allotment, company and
        /// contact persistence, country names, admin user lookups and every templated message sent
        /// from this class.
        /// </summary>
        public CommonService _commonService { get; set; }

        public MemberAuthenticator _memberAuthenticator { get; set; }

        /// <summary>
        /// Only SaveRFQ uses it, to store the verify code sent to a newly created user, with a
        /// validity window of one day.
        /// </summary>
        public AccountService _accountService { get; set; }

        /// <summary>
        /// Matches or creates the guest's user in SaveRFQ, and supplies the authorized saler IDs
        /// that restrict GetList and GetDetailList for 销售员 users.
        /// </summary>
        public UserService _userService { get; set; }
        
        /// <summary>
        /// Stores where an RFQ came from after SaveRFQ commits. SyncRFQData reads ReferrerRecord
        /// back by Remark, which SaveRFQ fills with the bill's BomNo.
        /// </summary>
        public ReferrerRecordService referrerRecordService { get; set; }
        
        /// <summary>
        /// Delivers a sales message log directly. SaveRFQ calls it when the RabbitMQ publish
        /// returns false, and RFQSyncAsync calls it with the MsgLog taken from a received sync
        /// message.
        /// </summary>
        public ChatService chatService { get; set; }
        #endregion

        #region RFQData

        /// <summary>
        /// 前台提交报价
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<BomOutputDto> SaveRFQ(BomUpdateInputDto model)
        {
            TraceLogger.Log("保存询盘");
            // The checks run in order and stop at the first missing field, so the caller sees one
            // message at a time. All of them throw Warning before any lookup or database write
            // takes place.
            if (model.Master == null)
            {
                throw new Warning("Please fill in the contact information");
            }
            else if (model.Master.Contact.IsNullOrWhiteSpace())
            {
                throw new Warning("Contact is required");
            }
            else if (model.Master.CompanyName.IsNullOrWhiteSpace())
            {
                throw new Warning("Company name is required");
            }
            else if (model.Master.Email.IsNullOrWhiteSpace())
            {
                throw new Warning("Email is required");
            }
            else if (model.Master.Country.IsNullOrWhiteSpace())
            {
                throw new Warning("Country is required");
            }
            // A null DetailList is rejected. Otherwise rows without PartNo, or with InquireQty not
            // above zero, are dropped silently. For example, rows (ABC,10), ("",5) and (XYZ,0)
            // leave only ABC. If nothing is left, the same warning is thrown.
            if (model.DetailList == null)
            {
                throw new Warning("Please fill in the inquiry details(Part #)");
            }
            else
            {
                //更改过滤规则,必须有型号和数量
                model.DetailList = model.DetailList.Where(a => string.IsNullOrEmpty(a.PartNo) == false && a.InquireQty > 0).ToList();
                if (model.DetailList.Count == 0)
                {
                    throw new Warning("Please fill in the inquiry details(Part #)");
                }
            }

            // Runs on the submitted company name before the country is resolved and before the
            // transaction opens; any outcome is decided inside CommonService.
            _commonService.CheckCompanyBlack(model.Master.CompanyName);
            
            // Turns the free-text country into a code and rejects the request when no code comes
            // back. The code replaces the name on Master, so BomMaster.Country stores a code, and
            // later views turn it back into a name with GetCountryNameByCode.
            string CountryCode = _commonService.CheckInitCountry(model.Master.Country);
            if (StringExt.IsEmpty(CountryCode))
            {
                throw new Warning("Please select the correct country, such as: ‘United States, China’, etc. ");
            }
            model.Master.Country = CountryCode;

            // Stays null until the commit succeeds. The catch block uses it to tell a failure in
            // post-commit work, where the saved result is returned anyway, from a failure before
            // commit, which rolls back and reports an error.
            BomOutputDto committedResult = null;
            try
            {
                BomOutputDto result = new BomOutputDto();
                BomMaster master = model.Master;
                master.OrderSource = (int)OrderSourceEnum.商城;
                var dlist = model.DetailList;
                //定义是否是新注册用户
                bool needActive = false;
                Company _company = null;
                Contact _contact = new Contact();
                // CheckAndSaveUser fills this through ref. It is read only when building the
                // activation message, which is sent when needActive comes back true.
                string password = "";
                // Mapped after Country was replaced, so both saler allotment and company matching
                // receive the country code, not the typed name.
                var companyInputDto = master.MapTo<CompanyInputDto>();

                //分配业务员              
                var SalerDto = await _commonService.AllotmentSalerV2(companyInputDto.CompanyName, companyInputDto.Country, companyInputDto.Email);
               
                User user;
                // Logged-in callers reuse their own company and user, and the bill's CompanyName
                // is overwritten with the stored name. _contact stays the empty Contact created
                // above, and that empty Contact is what the sync payload later carries.
                if (_CurrentUser != null)
                {
                    _company = _commonService.GetCompany(_CurrentUser.CompanyID);
                    //获取当前登录用户所属公司信息
                    user = DbContext.Query<User>().FirstOrDefault(s => s.UserID == _CurrentUser.UserID);
                    master.CompanyName = _company.CompanyName;
                }
                else
                {
                     // Guests are resolved in the order company, contact, user, each step using
                     // the ID produced by the one before. The company gets the allotted
                     // CustomSalerID and the contact gets ContactSalerID.
                     companyInputDto.SalerID = SalerDto.CustomSalerID;
                    //3、根据邮箱判断是否已注册
                    _company = _commonService.CheckAndSaveCompany(companyInputDto);
                    result.CompanyID = _company.CompanyID;
                    master.CompanyName = _company.CompanyName;

                    //1、判断当前联系人NickName在公司下用户库中有无已经存在
                    master.MapTo(_contact);
                    _contact.CompanyID = _company.CompanyID;
                    _contact.SalerID = SalerDto.ContactSalerID;
                    _contact = _commonService.CheckAndSaveContact(_contact);

                    // From here on Master carries the stored contact's ID and name, so the
                    // notification emails use the saved contact name rather than the typed one.
                    master.ContactID = _contact.ContactID;
                    master.Contact = _contact.ContactName;
                    //2、在用户库中根据邮箱匹配获取用户
                    user = _userService.CheckAndSaveUser(_contact, ref needActive, ref password);
                }

                // The transaction opens only after company, contact and user are resolved.
                // Whatever CheckAndSaveCompany, CheckAndSaveContact and CheckAndSaveUser did
                // happens outside it, so the rollback in the catch block does not undo it.
                DbContext.Session.BeginTransaction();


                // A user with no saler falls back to the admin user whose NickName is "Sales5".
                // That saler is assigned to the company, contact and user, and is also set on the
                // in-memory user so the bill gets the same SalerID.
                if (user.SalerID.IsEmpty())
                {
                    var saler = DbContext.Query<AdminUser>().FirstOrDefault(a=>a.NickName=="Sales5");
                    _commonService.AssignCompanyAndContactAndUserSaler(user.CompanyID, ((BaseUser)saler).UserID);
                    user.SalerID = ((BaseUser)saler).UserID;
                }

                // The bill's SalerID is taken from the user record, which at this point has a
                // saler in both branches.
                master.CompanyID = _company.CompanyID;
                master.SalerID = user.SalerID;
                // FirstRFQTime is set only on a company's first inquiry, while LastRFQTime is
                // refreshed on each one. The update writes just these two columns.
                if (!_company.FirstRFQTime.HasValue)
                {
                    _company.FirstRFQTime = DateTime.Now;
                }

                _company.LastRFQTime = DateTime.Now;
                await DbContext.UpdateAsync<Company>(x => x.CompanyID == _company.CompanyID, x => new Company()
                {
                    FirstRFQTime = _company.FirstRFQTime,
                    LastRFQTime = _company.LastRFQTime
                });

                // BMID is generated here, copied into every detail row below and returned to the
                // caller. BomNo comes from CommonHandler.GetNewCode with the prefix "R".
                master.BMID = Guid.NewGuid();
                master.BomNo = CommonHandler.GetNewCode("R", busContext);
                master.BomDate = DateTime.Now.Date;
                master.Currency = Currency.USD.ToString();
                master.CreateTime = DateTime.Now;
                // DetailCount is the count after filtering, and UpdateMasterQuoteStatus later
                // compares it with QuoteCount. Both counters start at zero, and both statuses
                // start at 待报价.
                master.DetailCount = model.DetailList.Count;
                master.QuoteCount = 0;
                master.InquireCount = 0;
                master.QuoteStatus = QuoteStatus.待报价.ToString();
                master.InquireStatus = InquireStatus.待报价.ToString();
                master.CreatorID = ((BaseUser)user).UserID;
                master.RegSite = _REGSITE;
                master.Status = 0;
                master.OrderSource = (int)OrderSourceEnum.商城;
                result.BMID = master.BMID;
                // SerialNo runs 1..n in submission order, which is the order every detail view
                // sorts by. Each row gets its own BDID, the master's BMID and creator, and initial
                // notify, inquire, quote and trading statuses.
                var len = 0;
                foreach (var item in model.DetailList)
                {
                    len++;
                    item.SerialNo = len;
                    item.BDID = Guid.NewGuid();
                    item.BMID = master.BMID;
                    item.CreatorID = master.CreatorID;
                    item.CreateTime = DateTime.Now;
                    item.NotifyStatus = NotifyStatus.待通知.ToString();
                    item.InquireStatus = InquireStatus.待报价.ToString();
                    item.QuoteStatus = QuoteStatus.待报价.ToString();
                    item.TradingStatus = TradingStatus.未成交.ToString();
                }
                // The master is inserted before its details, then the transaction commits. Once
                // committedResult is set, later exceptions no longer fail the request.
                await DbContext.InsertAsync<BomMaster>(master);
                await DbContext.InsertRangeAsync<BomDetail>(model.DetailList);
                DbContext.Session.CommitTransaction();
                committedResult = result;

                // Remark receives BomNo, so the referrer record can be found later by bill number,
                // as SyncRFQData does.
                ReferrerRecordDto referrerRecord = new ReferrerRecordDto()
                {
                    Type = (int)ReferrerEnum.RFQ需求单,
                    SourceBillID = result.BMID,
                    Remark = master.BomNo,
                    Country = master.Country,
                    CompanyName = master.CompanyName,
                    Email = master.Email,
                    Location = model.Location,
                    Referrer = model.Referrer
                };
                referrerRecordService.SaveReferrerRecord(referrerRecord);

                // The saler found by the bill's SalerID is the recipient of the sales notification
                // and supplies the user IDs placed in the sync message.
                var saleUser = _commonService.GetAdminUserByUserID(master.SalerID);
                // The customer confirmation uses template code 1003 and is sent only when the bill
                // has an email address.
                TemplateMessage messageOther = new TemplateMessage()
                {
                    TemplateCode = "1003",
                    ToAccount = master.Email,
                    Contact = master.Contact,
                    BomMaster = master
                };
                if (messageOther.ToAccount != null)
                    _commonService.SendMessage(messageOther);

                TemplateMessage messageActive = new TemplateMessage();
                // Only when CheckAndSaveUser reports needActive is template 1001 sent, with the
                // generated password and a fresh verify code. The code is then stored through
                // AddVerifyInfo, valid from now until one day later.
                if (needActive)
                {
                    messageActive = new TemplateMessage()
                    {
                        TemplateCode = "1001",
                        ToAccount = user.UserName,
                        UserName = user.UserName,
                        Contact = user.NickName,
                        VerifyCode = Guid.NewGuid().ToString("N"),
                        CompanyCode = _company.CompanyCode,
                        Password = password
                    };
                    _commonService.SendMessage(messageActive);
                    _accountService.AddVerifyInfo(messageActive.UserName, messageActive.VerifyCode, DateTime.Now, DateTime.Now.AddDays(1));
                }

                // The sales notification goes to the saler's Email, or to the saler's UserName
                // when Email is null. It carries the country name rather than the stored code,
                // plus the filtered detail rows and BomNo.
                TemplateMessage messageAdmin = new TemplateMessage()
                {
                    TemplateCode = "1005",
                    ToAccount = saleUser.Email ?? saleUser.UserName,
                    CompanyName = master.CompanyName,
                    Contact = master.Contact,
                    Email = master.Email,
                    Telephone = master.Telephone,
                    Remark = master.Remark,
                    Country = _commonService.GetCountryNameByCode(master.Country),
                    BomDetailList = model.DetailList,
                    BomNo = master.BomNo
                };

                if (messageAdmin.ToAccount != null)
                    _commonService.SendMessage(messageAdmin);

                // The payload records whether the company and contact are new. For logged-in
                // callers this reflects the looked-up company and the empty Contact.
                var requestModel = new RFQSyncDataModel();
                requestModel.CustomerData.IsNewCompany = _company.IsNew;
                requestModel.CustomerData.CompanyModel = _company;
                requestModel.CustomerData.IsNewContact = _contact.IsNew;
                requestModel.CustomerData.ContactModel = _contact;
                requestModel.OrderID = master.BMID;
                
                // The message log is addressed to the saler, with SendTo set to the saler's
                // UserID. OrderItems lists the PartNo and MFG of each row in dlist, the same
                // filtered list as DetailList.
                requestModel.MsgLog = new MsgLogDto()
                {
                    UserID = saleUser.UserID.ToString(),
                    UserName = saleUser.NickName,
                    SendFrom = "商城",
                    SendTo = saleUser.UserID.ToString(),
                    OrderNo = master.BomNo,
                    OrderItems = dlist.Select(x => new OrderItemModel()
                    {
                        PartNo = x.PartNo,
                        MFG = x.MFG
                    }).ToList(),
                    Title = "询盘订单",
                    Content = "邮箱：" + master.Email + "\n联系人：" + master.Contact,
                    MsgType = (int)MessageType.订单
                };
                // Data carries the whole payload as JSON. TimeSpan is the current time as a string
                // and also goes into the signed content.
                var messageRequest = new DataSyncModel()
                {
                    RequestType = (int)DataSyncEnum.询盘订单,
                    RequestTypeName = DataSyncEnum.询盘订单.GetName(),
                    TimeSpan = DateTime.Now.ToString(),
                    Data = JsonHelper.ToJsonString(requestModel)
                };

                // The signature covers a JSON object built from the configured StoreDataSyncKey,
                // the TimeSpan string and the Data string, and is produced by RsaUtil.Sign.
                string Key = AppSettingsConfig.GetConfigValue("StoreDataSyncKey");
                messageRequest.Sign = TALVARIO.Util.Helpers.RsaUtil.Sign(JsonHelper.ToJsonString(new { key = Key, ts = messageRequest.TimeSpan, data = messageRequest.Data }));

                // Exchange, route, queue and type come from the ChannelSetting section. When
                // Producer returns false, the message log is sent straight through chatService,
                // the same call RFQSyncAsync makes with a received payload.
                var eml = AppSettingsConfig.GetSection<ChannelSetting>("ChannelSetting");
                bool sendResult = RabbitMQHandler.Producer<DataSyncModel>(eml.Exchange, eml.Route, eml.Queue, eml.Type, messageRequest);
                if (sendResult == false)
                {
                    //注:发送失败则直接使用此方式发送
                     await chatService.SendChatMessage(requestModel.MsgLog);
                }

                return result;
            }
            catch (Exception ex)
            {
                // After commit, the error is only logged and the saved result is returned, so
                // failures in notifications, referrer tracking or sync do not reach the customer.
                if (committedResult != null)
                {
                    ExLogger.Log("询盘后续处理:" + ex.Message, ex);
                    return committedResult;
                }
                // Before commit, any open transaction is rolled back. The request path and the
                // serialized model are then recorded through AddBadRequest, and a generic
                // exception replaces the original one.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }
                var url = HttpContextBase.Current.Request.Path.ToString();
                var data = JsonConvert.SerializeObject(model);
                await AddBadRequest(HttpRouteEnum.Web, url, data, model.Master.Country, model.Master.CompanyName, model.Master.Contact, model.Master.Email);
                throw new Exception("The RFQ submission is abnormal, we will deal with it as soon as possible after we receive the message, please wait patiently!");
            }
        }

        /// <summary>
        /// Takes a DataSyncModel like the one SaveRFQ publishes, parses Data into RFQSyncDataModel
        /// and forwards only its MsgLog to chatService.
        /// </summary>
        public async Task<ResultDataModel> RFQSyncAsync(DataSyncModel requestData)
        {
            try
            {
                var NewRequestData = JsonHelper.ToModel<RFQSyncDataModel>(requestData.Data);
                // Failures are returned, not thrown. A null parse result gives a model with only
                // Message set, and exceptions give State false with the exception text, so callers
                // have to check State.
                if (NewRequestData == null)
                {
                    return new ResultDataModel()
                    {
                        Message = "参数解析失败"
                    };
                }

                await chatService.SendChatMessage(NewRequestData.MsgLog);
                return new ResultDataModel()
                {
                    State = true,
                    Code = 200,
                    Message = "OK"
                };
            }
            catch (Exception e)
            {
                return new ResultDataModel()
                {
                    State = false,
                    Message = "询盘数据同步失败(PaymentSyncAsync)：" + e.Message
                };
            }
        }

        /// <summary>
        /// 询盘列表(管理中心)
        /// </summary>
        public BomSearchViewModel GetBomList(BomQuery query)
        {
            // Only storefront-source bills are listed. A logged-in caller sees just the bills they
            // created, while an anonymous call gets no creator filter.
            var master = DbContext.Query<BomMaster>().Where(x => x.OrderSource == (int)OrderSourceEnum.商城);
            if (_CurrentUser != null)
                master = master.Where(a => a.CreatorID == _CurrentUser.UserID);
            if (!string.IsNullOrEmpty(query.BomNo))
                master = master.Where(a => a.BomNo.Contains(query.BomNo));
            if (query.StartTime != null)
                master = master.Where(a => a.BomDate >= query.StartTime);
            // EndTime covers its whole day: an EndTime of day D becomes BomDate < D+1. StartTime
            // is compared as given.
            if (query.EndTime != null)
                master = master.Where(a => a.BomDate < StringExt.ToDateTime(query.EndTime).AddDays(1));
            master = master.OrderByDesc(a => a.CreateTime);
            PageList<BomMaster> list = master.ToPageList(query);

            //获取BOM明细
            Guid?[] bmids = list.Select(a => a.BMID).ToArray();
            // Details for the whole page come from one query and are matched to masters in memory
            // by BMID, then ordered by SerialNo.
            List<BomDetail> bomDetailList = DbContext.Query<BomDetail>().Where(a => bmids.Contains(a.BMID)).ToList();

            list.ForEach(a =>
            {
                // DQCount reads quoted over total. For example, QuoteCount 3 with DetailCount 5
                // gives "3 / 5".
                a.DQCount = StringExt.ToInt32(a.QuoteCount) + " / " + a.DetailCount;
                a.DetailList = bomDetailList.Where(d => d.BMID == a.BMID).OrderBy(d => d.SerialNo).ToList();
            });

            //返回结果
            BomSearchViewModel result = new BomSearchViewModel();
            list.MapTo(result.Pager);
            result.MasterList = list.ToList();
            return result;
        }

        /// <summary>
        /// 单条询盘详情
        /// </summary>
        public BomMaster GetBom(Guid bmid)
        {
            // Loads one bill with its details sorted by SerialNo and builds DQCount the same way
            // as GetBomList. There is no OrderSource or creator filter here.
            var item = DbContext.Query<BomMaster>().Where(a => a.BMID == bmid).FirstOrDefault();
            List<BomDetail> bomDetailList = DbContext.Query<BomDetail>().Where(a => a.BMID == bmid).OrderBy(d => d.SerialNo).ToList();
            item.DQCount = StringExt.ToInt32(item.QuoteCount) + " / " + item.DetailCount;
            item.DetailList = bomDetailList;
            return item;
        }


        #endregion

        #region Quote

        /// <summary>
        /// ERP需求列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<BomMaster> GetList(BomQuery query)
        {
            // The left join exists so that PartNo can filter on detail rows. Select of the master
            // followed by Distinct collapses the one-row-per-detail result back to one row per
            // bill before paging.
            var baseQuery = DbContext.Query<BomMaster>().LeftJoin<BomDetail>((a, b) => a.BMID == b.BMID);
            // For 销售员 users, only bills whose SalerID is among the IDs from GetUserDataAuthorize
            // are shown; other user types see every bill. _CurrentUser is read directly here.
            if(this._CurrentUser.UserType==UserType.销售员)
            {
                var userIDs = _userService.GetUserDataAuthorize(_CurrentUser.UserID);
                baseQuery = baseQuery.Where((a, b) => userIDs.Contains(a.SalerID));
            }
            if (StringExt.IsNotEmpty(query.CompanyName))
                baseQuery = baseQuery.Where((a, b) => a.CompanyName.Contains(query.CompanyName));
            if (StringExt.IsNotEmpty(query.BomNo))
                baseQuery = baseQuery.Where((a, b) => a.BomNo.Contains(query.BomNo));
            if (query.StartTime != null)
                baseQuery = baseQuery.Where((a, b) => a.BomDate >= query.StartTime);
            // Unlike GetBomList, EndTime is compared as BomDate <= EndTime with no extra day
            // added.
            if (query.EndTime != null)
                baseQuery = baseQuery.Where((a, b) => a.BomDate <= query.EndTime);
            if (StringExt.IsNotEmpty(query.Email))
                baseQuery = baseQuery.Where((a, b) => a.Email.Contains(query.Email));
            // SalerID and QuoteStatus are collections on the query; a bill matches when its value
            // is one of them.
            if (query.SalerID != null)
                baseQuery = baseQuery.Where((a, b) => query.SalerID.Contains(a.SalerID));
            if (query.QuoteStatus != null)
                baseQuery = baseQuery.Where((a, b) => query.QuoteStatus.Contains(a.QuoteStatus));
            if (query.Status != null)
                baseQuery = baseQuery.Where((a, b) => a.Status == query.Status);
            if (query.PartNo.IsNotNullOrEmpty())
                baseQuery = baseQuery.Where((a, b) => b.PartNo.Contains(query.PartNo));
            var pList = baseQuery.Select((a, b) => a).Distinct().OrderByDesc(a => a.CreateTime).ToPageList(query);

            // The paged masters are reloaded by BMID, and the results are rebuilt in pList order;
            // a BMID that is not found again is skipped.
            Guid?[] bmids = pList.Select(a => a.BMID).ToArray();
            List<BomMaster> bomList = DbContext.Query<BomMaster>().Where(a => bmids.Contains(a.BMID)).ToList();
            var salerIds = bomList.Select(a => a.SalerID).Distinct().ToArray();
            var salerList = DbContext.Query<AdminUser>().Where(a => salerIds.Contains(a.UserID)).ToList();
            var countryList = _commonService.GetCountryList();
            var resultList = new List<BomMaster>();

            pList.ForEach(a =>
            {
                BomMaster bomMaster = bomList.FirstOrDefault(m => m.BMID == a.BMID);
                if (bomMaster != null)
                {
                    bomMaster.SalerName = salerList.FirstOrDefault(s => s.UserID == bomMaster.SalerID)?.NickName;
                    // These counts read total over quoted, the reverse of GetBomList. For example,
                    // DetailCount 5 and QuoteCount 3 give "5/3". DICount does the same with
                    // InquireCount.
                    bomMaster.DQCount = bomMaster.DetailCount + "/" + StringExt.ToInt32(bomMaster.QuoteCount);
                    bomMaster.DICount = bomMaster.DetailCount + "/" + StringExt.ToInt32(bomMaster.InquireCount);
                    // Country codes become Chinese names using one country list loaded before the
                    // loop. The saler names also come from one preloaded list.
                    bomMaster.Country = _commonService.GetCountryNameByCode(bomMaster.Country, countryList, Language.CN);
                    resultList.Add(bomMaster);
                }

            });
            var list = new PageResult<BomMaster>();
            // Paging info is copied from pList, then ResultList is replaced with the enriched
            // rows.
            pList.MapTo(list);
            list.ResultList = resultList;
            return list;
        }

        /// <summary>
        /// ERP需求明细列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<BomDetailOutputDto> GetDetailList(BomQuery query)
        {
            // The inner join yields one output row per detail, so paging counts detail rows, and
            // bills without any detail do not appear.
            var baseQuery = DbContext.Query<BomMaster>().InnerJoin<BomDetail>((a, b) => a.BMID == b.BMID);
            if (_CurrentUser.UserType == UserType.销售员)
            {
                var userIDs = _userService.GetUserDataAuthorize(_CurrentUser.UserID);
                baseQuery = baseQuery.Where((a, b) => userIDs.Contains(a.SalerID));
            }
            if (StringExt.IsNotEmpty(query.CompanyName))
                baseQuery = baseQuery.Where((a, b) => a.CompanyName.Contains(query.CompanyName));
            if (StringExt.IsNotEmpty(query.BomNo))
                baseQuery = baseQuery.Where((a, b) => a.BomNo.Contains(query.BomNo));
            if (query.StartTime != null)
                baseQuery = baseQuery.Where((a, b) => a.BomDate >= query.StartTime);
            if (query.EndTime != null)
                baseQuery = baseQuery.Where((a, b) => a.BomDate <= query.EndTime);
            if (StringExt.IsNotEmpty(query.PartNo))
                baseQuery = baseQuery.Where((a, b) => b.PartNo.Contains(query.PartNo));
            // query.Country is a collection matched against the stored country code on the master.
            if (query.Country != null)
                baseQuery = baseQuery.Where((a, b) => query.Country.Contains(a.Country));
            if (query.SalerID != null)
                baseQuery = baseQuery.Where((a, b) => query.SalerID.Contains(a.SalerID));

            var list = baseQuery.Select((a, b) => new BomDetailOutputDto()
            {
                BMID = a.BMID,
                CreateTime = a.CreateTime,
                BomNo = a.BomNo,
                BomDate = a.BomDate,
                CompanyName = a.CompanyName,
                Contact = a.Contact,
                Country = a.Country,
                Email = a.Email,
                Currency = a.Currency,
                SalerID = a.SalerID,
                PartNo = b.PartNo,
                MFG = b.MFG,
                DateCode = b.DateCode,
                Package = b.Package,
                InquireQty = b.InquireQty,
                TargetPrice = b.TargetPrice,
                QuoteStatus = b.QuoteStatus,
                QuotePartNo = b.QuotePartNo,
                QuoteMFG = b.QuoteMFG,
                QuoteDateCode = b.QuoteDateCode,
                QuotePackage = b.QuotePackage,
                QuoteQty = b.QuoteQty,
                QuotePrice = b.QuotePrice,
                LeadTime = b.LeadTime,
                NoStock = b.NoStock
            }).OrderByDesc(a => a.CreateTime).ToPageList(query);

            // Saler nicknames and country names are filled in memory after paging, so only the
            // current page is looked up.
            var salerIds = list.Select(a => a.SalerID).Distinct().ToArray();
            var saleList = DbContext.Query<AdminUser>().Where(a => salerIds.Contains(a.UserID)).ToList();
            var countryList = _commonService.GetCountryList();
            list.ForEach(a =>
            {
                a.SalerName = saleList.FirstOrDefault(s => s.UserID == a.SalerID)?.NickName;
                a.Country = _commonService.GetCountryNameByCode(a.Country, countryList, Language.CN);
            });
            //返回结果
            var result = new PageResult<BomDetailOutputDto>();
            list.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取需求单(报价编辑)
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public BomUpdateInputDto GetRFQDetail(BomQuery query)
        {
            BomUpdateInputDto result = new BomUpdateInputDto();

            // An ID that converts to Guid.Empty is rejected before any query runs, and a BMID with
            // no master raises a separate warning.
            if (query.BMID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到记录ID");
            }
            var master = DbContext.Query<BomMaster>().FirstOrDefault(a => a.BMID == query.BMID);
            if (master == null)
            {
                throw new Warning("未查询到记录");
            }
            // SalerName is null when no admin user matches. CountryN is filled only when a country
            // code is stored.
            master.SalerName = _commonService.GetAdminUserByUserID(master.SalerID)?.NickName;
            //城市标签-和询盘保持一致
            result.Master = master;
            if (!master.Country.IsEmpty())
            {
                master.CountryN = _commonService.GetCountryNameByCode(master.Country);
            }
            List<BomDetail> bomDetailList = DbContext.Query<BomDetail>().Where(a => a.BMID == query.BMID).OrderBy(d => d.SerialNo).ToList();
            //因采购自己的说明和报价的说明必须分开所以分行显示
            List<BomDetail> tempBomDetailList = new List<BomDetail>();
            // Each stored detail becomes two rows sharing one BDID. Row A holds the customer
            // request: InquireQty goes in QuoteQty, TargetPrice in QuotePrice, PQuoteCNYPrice in
            // PQuotePrice. Row B holds the quote side: Quote* fields, with PQuoteUSDPrice in
            // PQuotePrice. So n details yield 2n rows ordered A,B,A,B.
            foreach (var item in bomDetailList)
            {
                BomDetail customer = new BomDetail();
                customer.BDID = item.BDID;   
                customer.SerialNo = item.SerialNo;
                customer.PartNo = item.PartNo;
                customer.MFG = item.MFG;
                customer.Package = item.Package;
                customer.DateCode = item.DateCode;
                customer.QuoteQty = item.InquireQty;
                customer.QuotePrice = item.TargetPrice;
                customer.PQuotePrice = item.PQuoteCNYPrice;
                customer.RowFlag = "A";//标记
                customer.Status = item.Status;
                tempBomDetailList.Add(customer);

                BomDetail pur = new BomDetail();
                pur.BDID = item.BDID;
                pur.ProductID = item.ProductID;
                pur.NotifyStatus = item.NotifyStatus;
                pur.InquireStatus = item.InquireStatus;
                pur.TradingStatus = item.TradingStatus;
                pur.PartNo = item.QuotePartNo;
                pur.MFG = item.QuoteMFG;
                pur.Package = item.QuotePackage;
                pur.DateCode = item.QuoteDateCode;
                pur.QuoteStatus = item.QuoteStatus;
                pur.QuoteQty = item.QuoteQty;
                pur.QuotePrice = item.QuotePrice;
                pur.PQuotePrice = item.PQuoteUSDPrice;
                pur.PRemark = item.PRemark;
                pur.LeadTime = item.LeadTime;
                pur.Description = item.Description;
                pur.RowFlag = "B";//标记
                pur.Status = item.Status;
                pur.NoStock = item.NoStock;
                tempBomDetailList.Add(pur);
            }
            result.DetailList = tempBomDetailList;

            // Follow records are matched by SourceBillID equal to the bill's BMID and listed
            // newest first.
            result.FollowRecordList = DbContext.Query<FollowRecord>().Where(a => a.SourceBillID == query.BMID).OrderByDesc(a => a.CreateTime).ToList();

            return result;
        }

        /// <summary>
        /// 报价保存-保存单条
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public string SaveRFQDetail(List<BomDetail> list)
        {
            // Only a null list is rejected; an empty list queries nothing and still returns the
            // success text.
            if (list == null)
            {
                throw new Warning("no bom detail");
            }

            // Stored rows are fetched by the submitted BDIDs, and each gets the quote fields of
            // the first submitted row with that BDID. Submitted rows whose BDID is not stored are
            // ignored.
            Guid?[] bdids = list.Select(a => a.BDID).Distinct().ToArray();
            var query = DbContext.Query<BomDetail>().Where(a => bdids.Contains(a.BDID)).ToList();
            foreach (var item in query)
            {
                BomDetail model = list.FirstOrDefault(a => a.BDID == item.BDID);
                if (model != null)
                {
                    // Tracking starts before the assignments so that the following Update sees
                    // them as changes. QuoteStatus and the master counters are not touched; in
                    // this class detail QuoteStatus changes only in SureQuote.
                    DbContext.TrackEntity(item);
                    item.ProductID = model.ProductID;
                    item.QuotePartNo = model.QuotePartNo;
                    item.QuoteMFG = model.QuoteMFG;
                    item.QuoteDateCode = model.QuoteDateCode;
                    item.QuotePackage = model.QuotePackage;
                    item.QuoteQty = model.QuoteQty;
                    item.QuotePrice = model.QuotePrice;
                    item.LeadTime = model.LeadTime;
                    item.Description = model.Description;
                    DbContext.Update(item);
                }
            }
            return "保存成功";
        }

        /// <summary>
        /// 标记无库存
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public string MarkStock(MarkStockInputDto dto)
        {
            // An empty BDID is rejected before the row is read.
            if (dto.BDID.ToGuid() == Guid.Empty)
            {
                throw new Warning("请勾选要报价的明细");
            }
            BomDetail item = DbContext.Query<BomDetail>().FirstOrDefault(a => a.BDID == dto.BDID);
            DbContext.TrackEntity(item);
            item.NoStock = dto.NoStock;
            //无库存保存时需要清空型号、品牌及报价信息
            if (StringExt.ToBooleanHasNull(dto.NoStock))
            {
                item.QuotePartNo = null;
                item.QuoteMFG = null;
                item.QuoteDateCode = null;
                item.QuotePackage = null;
                item.QuoteQty = null;
                item.QuotePrice = null;
                item.LeadTime = null;
            }
            DbContext.Update(item);

            return "标记成功";
        }
        /// <summary>
        /// 更新报价发货附件
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool UpdateQuoteAttachment(UpdateQuoteAttachmentInputDto dto)
        {
            // Returns true when at least one master row was updated, so an unknown BMID gives
            // false. DeliveryAttachUrl holds '|'-separated entries, which PreviewQuote and
            // SureQuote split into attachment lists.
            return DbContext.Update<BomMaster>(a => a.BMID == dto.BMID, a => new BomMaster()
            {
                DeliveryAttachUrl = dto.DeliveryAttachUrl
            }) >= 1;
        }

        /// <summary>
        /// 报价预览
        /// </summary>
        /// <returns></returns>
        public TemplateMessage PreviewQuote(PreviewQuoteInputDto result)
        {
            // First saves the edited quote fields for every row in List, the same writes as
            // SaveRFQDetail except ProductID. It then builds the message only from the checked
            // BDIDs.
            List<BomDetail> list = result.List;
            List<Guid?> bdids = result.BDIDs;

            if (list == null)
            {
                throw new Warning("缺少BOM明细列表");
            }
            if (bdids == null || bdids.Count == 0)
            {
                throw new Warning("请勾选要报价的明细");
            }

            Guid?[] allbdids = list.Select(a => a.BDID).Distinct().ToArray();
            var query = DbContext.Query<BomDetail>().Where(a => allbdids.Contains(a.BDID)).ToList();
            foreach (var item in query)
            {
                BomDetail model = list.FirstOrDefault(a => a.BDID == item.BDID);
                if (model != null)
                {
                    DbContext.TrackEntity(item);
                    item.QuotePartNo = model.QuotePartNo;
                    item.QuoteMFG = model.QuoteMFG;
                    item.QuoteDateCode = model.QuoteDateCode;
                    item.QuotePackage = model.QuotePackage;
                    item.QuoteQty = model.QuoteQty;
                    item.QuotePrice = model.QuotePrice;
                    item.LeadTime = model.LeadTime;
                    item.Description = model.Description;
                    DbContext.Update(item);
                }
            }

            //读取报价信息发送报价
            var detailList = DbContext.Query<BomDetail>().Where(a => bdids.Contains(a.BDID)).ToList();
            // The bill is taken from the first checked detail, so all checked IDs are expected to
            // belong to that one bill.
            Guid? bmid = detailList[0].BMID;
            BomMaster master = DbContext.Query<BomMaster>().FirstOrDefault(a => a.BMID == bmid);
            // Rows are sorted by SerialNo for the message. The CC address comes from GetCCEmail
            // for the bill's RegSite.
            var list2 = detailList.OrderBy(a => a.SerialNo).ToList();
            var salerUser = _commonService.GetAdminUserByUserID(master.SalerID);
            //发送报价邮件、消息
            List<string> attachList = null;
            if (StringExt.IsNotEmpty(master.DeliveryAttachUrl))
            {
                attachList = master.DeliveryAttachUrl.Split('|').ToList();
            }
            TemplateMessage message = new TemplateMessage()
            {
                TemplateCode = "1004",
                BomDetailList = list2,
                Contact = master.Contact,
                ToAccount = master.Email,
                UserName = master.Email,
                SalerName = salerUser.NickName,
                Email = salerUser.Email,
                Telephone = salerUser.Telephone,
                Skype = salerUser.Skype,
                BomNo = master.BomNo,
                FileList = attachList,
                CCEmail = _commonService.GetCCEmail(master.RegSite, "")
            };
            // Sent with confirm: false. The built message is returned to the caller, and no
            // QuoteStatus changes here.
            if (message.ToAccount != null)
                _commonService.SendMessage(message, confirm: false);
            return message;
        }

        /// <summary>
        /// 最终确认报价
        /// </summary>
        /// <returns></returns>
        public string SureQuote(SureQuoteInputDto result)
        {
            TraceLogger.Log("最终确认报价");
            string content = result.Content;
            List<Guid?> bdids = result.BDIDs;

            // Content is the email body; a null value, or one still equal to the literal 请检查报价, is
            // rejected.
            if (content == null || content == "请检查报价")
            {
                throw new Warning("null");
            }

            List<BomDetail> list = DbContext.Query<BomDetail>().Where(a => bdids.Contains(a.BDID)).ToList();
            var bmid = list[0].BMID;

            // A row counts as quoted when QuotePrice > 0, QuoteQty > 0 and QuotePartNo is
            // non-empty, or when NoStock is true. For example, price 1.2 with quantity 0 stays as
            // it is unless marked no stock. Rows already 已报价 are not written again.
            list.ForEach(a => {
                //必填检查
                if ((a.QuotePrice.ToDecimal() > 0 && a.QuoteQty.ToInt32() > 0 && string.IsNullOrEmpty(a.QuotePartNo) == false) || a.NoStock.ToBooleanHasNull())
                {
                    if (a.QuoteStatus != QuoteStatus.已报价.ToString())
                    {
                        DbContext.TrackEntity(a);
                        a.QuoteStatus = QuoteStatus.已报价.ToString();
                        DbContext.Update(a);
                    }
                }
            });

            // The rollup runs after the detail updates so its counts include them; the master is
            // then reloaded for the email.
            UpdateMasterQuoteStatus(bmid);
            BomMaster master = DbContext.Query<BomMaster>().FirstOrDefault(a => a.BMID == bmid);
            var saleUser = _commonService.GetAdminUserByUserID(master.SalerID);

            List<string> attachList = null;
            if (StringExt.IsNotEmpty(master.DeliveryAttachUrl))
            {
                attachList = master.DeliveryAttachUrl.Split('|').ToList();
            }
            // Unlike PreviewQuote, the sender is the saler's email and CCEmail comes from the
            // input rather than from RegSite.
            TemplateMessage message = new TemplateMessage()
            {
                TemplateCode = "1004",
                BomNo = master.BomNo,
                Contact = master.Contact,
                ToAccount = master.Email,
                Telephone = saleUser.Telephone,
                Skype = saleUser.Skype,
                Email = saleUser.Email,
                FromAccount = saleUser.Email,
                FileList = attachList,
                CCEmail = result.CCEmail
            };
            _commonService.SendMessage(message, "", content);

            return "发送成功";
        }

        /// <summary>
        /// 更新需主单报价状态
        /// </summary>
        /// <param name="bmid"></param>
        public void UpdateMasterQuoteStatus(Guid? bmid)
        {
            // Counts are taken over every detail of the bill, including rows cancelled with Status
            // -1. NoStockCount counts rows whose NoStock is true.
            BomMaster master = DbContext.Query<BomMaster>().FirstOrDefault(a => a.BMID == bmid);
            List<BomDetail> bomDetailList = DbContext.Query<BomDetail>().Where(a => a.BMID == bmid).ToList();
            int quteCount = bomDetailList.Where(a => a.QuoteStatus == QuoteStatus.已报价.ToString()).Count();
            int noStockCount = bomDetailList.Where(a => a.NoStock.GetValueOrDefault()).Count();
            if (master != null)
            {
                DbContext.TrackEntity(master);
                master.QuoteCount = quteCount;
                master.NoStockCount = noStockCount;
                // With DetailCount 5: a QuoteCount of 0 gives 待报价, 5 gives 已报价, and 3 gives 部分报价.
                // Nothing is written when the master is missing.
                if (master.QuoteCount == 0)
                {
                    master.QuoteStatus = QuoteStatus.待报价.ToString();
                }
                else if (master.DetailCount == master.QuoteCount)
                {
                    master.QuoteStatus = QuoteStatus.已报价.ToString();
                }
                else
                {
                    master.QuoteStatus = QuoteStatus.部分报价.ToString();
                }
                DbContext.Update(master);
            }
        }

        /// <summary>
        /// 数据同步
        /// </summary>
        /// <param name="bdids"></param>
        /// <returns></returns>
        public string DataSync(Guid?[] bdids)
        {
            if (bdids == null)
            {
                throw new Warning("请勾选要同步的数据");
            }
            // Filtering runs in memory after loading. A row needs QuoteQty > 0, QuotePrice > 0 and
            // ProductID > 0, and the call fails when no row qualifies.
            List<BomDetail> list = DbContext.Query<BomDetail>().Where(a => bdids.Contains(a.BDID)).ToList().Where(a => a.QuoteQty.ToInt32() > 0 && a.QuotePrice.ToDecimal() > 0 && a.ProductID.ToInt32() > 0).ToList();

            if (list.IsListEmpty())
            {
                throw new Warning("未获取到产品ID或报价数量、价格,数据同步失败");
            }
            foreach (var item in list)
            {
                // There is one CustomPrice per ProductID. An existing one is updated in place;
                // otherwise a new one is inserted with EnabledQty false and both timestamps set.
                CustomPrice custom = DbContext.Query<CustomPrice>().Where(a => a.ProductID == item.ProductID).FirstOrDefault();
                if (custom != null)
                {
                    DbContext.TrackEntity(custom);
                    // Currency is CNY when PQuoteCNYPrice is above zero and USD otherwise.
                    // BasePrice takes PQuoteCNYPrice whenever it is non-null and falls back to
                    // QuotePrice only when it is null.
                    custom.Currency = item.PQuoteCNYPrice.ToDecimal() > 0 ? Currency.CNY.ToString() : Currency.USD.ToString();
                    custom.PriceModel = 1;
                    custom.BaseQty = item.QuoteQty;
                    custom.BasePrice = item.PQuoteCNYPrice ?? item.QuotePrice;
                    custom.EnabledPrice = true;
                    custom.UpdateTime = DateTime.Now;
                    DbContext.Update(custom);
                }
                else
                {
                    custom = new CustomPrice();
                    custom.ProductID = item.ProductID;
                    custom.PartNo = item.PartNo;
                    custom.MFG = item.MFG;
                    custom.Currency = item.PQuoteCNYPrice.ToDecimal() > 0 ? Currency.CNY.ToString() : Currency.USD.ToString();
                    custom.PriceModel = 1;
                    custom.BaseQty = item.QuoteQty;
                    custom.BasePrice = item.PQuoteCNYPrice ?? item.QuotePrice;
                    custom.EnabledQty = false;
                    custom.EnabledPrice = true;
                    custom.CreateTime = DateTime.Now;
                    custom.UpdateTime = DateTime.Now;
                    DbContext.Insert(custom);
                }
            }
            return "数据同步成功!";
        }

        /// <summary>
        /// 生成订单
        /// </summary>
        /// <param name="bdids"></param>
        /// <returns></returns>
        public string GenerateOrder(List<Guid?> bdids)
        {
            if (bdids == null)
            {
                throw new Warning("请勾选要生成订单的数据");
            }

            List<BomDetail> list = DbContext.Query<BomDetail>().Where(a => bdids.Contains(a.BDID)).ToList();
            foreach (var item in list)
            {
            }

            return "订单生成成功!";
        }

        /// <summary>
        /// 重新发送邮件通知询价客户
        /// </summary>
        /// <param name="bmid"></param>
        /// <returns></returns>
        public string ResendRFQ(Guid? bmid)
        {
            // Sends template 1003 again for a stored bill, this time with RegSite set. An unknown
            // BMID raises a Warning.
            BomMaster model = DbContext.Query<BomMaster>().FirstOrDefault(a => a.BMID == bmid);
            if (model == null)
            {
                throw new Warning("未查询到询价信息");
            }
            TemplateMessage message = new TemplateMessage()
            {
                TemplateCode = "1003",
                ToAccount = model.Email,
                Contact = model.Contact,
                BomMaster = model,
                RegSite = model.RegSite
            };

            _commonService.SendMessage(message);
            return "发送成功";
        }

        #endregion

        #region ERP数据拉取推送接口

        /// <summary>
        /// 同步RFQ询价数据
        /// </summary>
        /// <param name="bmid"></param>
        public async Task SyncRFQData(Guid? bmid)
        {
            try
            {
                // Master, details and company are loaded by BMID. Any exception, including one
                // from a missing master or company, is logged and not rethrown, so the task
                // completes normally.
                BomMaster master = DbContext.Query<BomMaster>().FirstOrDefault(a => a.BMID == bmid);
                List<BomDetail> details = DbContext.Query<BomDetail>().Where(a => a.BMID == bmid).ToList();
                var company = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyID == master.CompanyID);
               
                var buyerSaler = _commonService.GetAdminUserByUserID(company.SalerID);
                var customSaler = _commonService.GetAdminUserByUserID(master.SalerID);
                // The tenant code comes from the erp:code configuration key; the master and detail
                // fields are then copied into the parameter with MapTo.
                var tenantCode = Globals.Configuration["erp:code"].ToStringHasNull();
                var rfqParameter = new RfqParameter { TenantCode = tenantCode };
                master.MapTo(rfqParameter);
                var items = new List<OrderItem>();
                details.MapTo(items);
                rfqParameter.Items = items;


                // The referrer record is found by Remark equal to rfqParameter.No. ChannelSource
                // is the full Referrer, and ChannelType is its third '/'-separated segment when
                // there are more than two: "x/y/z" gives "z", while "x/y" keeps the whole string.
                var referrerRecord = DbContext.Query<ReferrerRecord>().FirstOrDefault(a=>a.Remark==rfqParameter.No);
                if (referrerRecord != null)
                {
                    rfqParameter.ChannelSource = referrerRecord.Referrer;
                    var tempList = referrerRecord.Referrer.Split('/');
                    if (tempList.Length > 2)
                    {
                        rfqParameter.ChannelType = tempList[2];
                    }
                    else
                    {
                        rfqParameter.ChannelType = referrerRecord.Referrer;
                    }
                }
            }
            catch (Exception ex)
            {
                ExLogger.Log("同步:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// 推送报价数据
        /// </summary>
        /// <param name="result"></param>
        public string PushRFQData(ErpToMallBomMaster result)
        {
            OptLogger.Log($"同步:/api/erp/PushRFQData", result);
            // Rejects a null result or empty Items, an empty BMID, or any item with an empty BDID,
            // all before any write.
            if (result == null || result.Items.IsListEmpty())
            {
                throw new Warning("待推送对象不能为空");
            }
            if (result.BMID.ToGuid() == Guid.Empty)
            {
                throw new Warning("需求主单ID必填");
            }
            else if (result.Items.Exists(a => a.BDID.ToGuid() == Guid.Empty))
            {
                throw new Warning("需求明细ID必填");
            }
            // Each item is written by BDID as a direct update, without loading the row.
            // QuoteStatus and QuotePrice are not among the written columns, and items whose BDID
            // matches no row change nothing.
            result.Items.ForEach(a =>
            {
                ////封装要保存的关联信息
                DbContext.Update<BomDetail>(b => b.BDID == a.BDID, b => new BomDetail
                {
                    QuotePartNo = a.QuotePartNo,
                    QuoteMFG = a.QuoteMFG,
                    QuoteDateCode = a.QuoteDateCode,
                    QuotePackage = a.QuotePackage,
                    QuoteQty = a.QuoteQty,
                    PQuoteCNYPrice = a.PQuoteCNYPrice,
                    PQuoteUSDPrice = a.PQuoteUSDPrice,
                    LeadTime = a.LeadTime,
                    NoStock = a.NoStock,
                    PRemark = a.PRemark
                });
            });

            // The rollup follows the writes, so NoStockCount reflects the pushed NoStock values.
            // QuoteCount moves only with detail QuoteStatus, which this push does not set.
            UpdateMasterQuoteStatus(result.BMID);
            return "推送成功";
        }

        /// <summary>
        /// 作废订单(主单、明细、子单)
        /// </summary>
        /// <param name="bmid"></param>
        /// <returns></returns>
        public string CancelRFQOrder(Guid? bmid)
        {
            // Marks the master and all its details with Status -1 by direct updates. The success
            // text is returned whatever number of rows the updates touched.
            var master = DbContext.Update<BomMaster>(a => a.BMID == bmid, a => new BomMaster()
            {
                Status = -1
            });
            var detail = DbContext.Update<BomDetail>(a => a.BMID == bmid, a => new BomDetail()
            {
                Status = -1
            });
            return "需求单已作废";
        }

        /// <summary>
        /// 作废订单明细(明细、子单)
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public string CancelRFQDetail(BomDetailIDto dto)
        {
            var detail = DbContext.Update<BomDetail>(a => a.BDID == dto.BDID, a => new BomDetail()
            {
                Status = -1
            });
            // After one detail is cancelled, the bill is cancelled too when no detail with Status
            // other than -1 remains. For a bill with two rows where one was cancelled earlier,
            // cancelling the other also sets the master to -1.
            var model = DbContext.Query<BomDetail>().FirstOrDefault(a => a.Status != -1 && a.BMID == dto.BMID);
            if (model == null)
            {
                var master = DbContext.Update<BomMaster>(a => a.BMID == dto.BMID, a => new BomMaster()
                {
                    Status = -1
                });
            }
            return "需求单明细已作废";
        }

        /// <summary>
        /// 转移需求单的销售员
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public string MoveSalerOfRFQ(MoveSalerDto dto)
        {
            // Only the bill's SalerID changes. The saler assignments on the company, contact and
            // user, and the detail rows, are left as they are.
            DbContext.Update<BomMaster>(a => a.BMID == dto.ID, a => new BomMaster()
            {
                SalerID = dto.SalerID
            });
            return "转移销售员成功";
        }
        #endregion
    }
}
