/*
 * Records where a visitor came from and lets staff query those records. SaveReferrerRecord builds
 * one ReferrerRecord from the DTO. When the DTO has neither landing address nor referrer, it falls
 * back to the "_ref" request header; without that header it stores an Invalid row and stops. The
 * landing URL's query string is then parsed for utm fields to flag advertising traffic. The query
 * methods read records back in three ways: a filtered page of records, a page of ad-flagged
 * records joined to the company, BOM or sales order whose ID is in SourceBillID, and the line
 * items of one such document. CompleReferrerRecord backfills Remark and Country on stored rows
 * from those same documents.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valrelio.Domain
{
    /// <summary>
    /// 流量来源
    /// </summary>
    public class ReferrerRecordService : AppServiceBase<ReferrerRecord>, IReferrerRecordService
    {
        /// <summary>
        /// 公共服务
        /// </summary>
        public CommonService commonService { get; set; }

        /// <summary>
        /// 保存流量来源
        /// 此时注意搜索爬虫，爬虫的话会把$http.defaults.headers.common["_ref"]给带上
        /// </summary>
        public void SaveReferrerRecord(ReferrerRecordDto dto)
        {
            // Any exception here, including an email without '@', is
            // logged and swallowed, so the caller never learns the visit was not recorded.
            try
            {
                // The model is filled by one of two paths below, and exactly one Insert runs
                // unless an exception is thrown.
                ReferrerRecord model = new ReferrerRecord();
                // The country code is turned into a name once here, because both insert paths
                // store it.
                string countryName = commonService.GetCountryNameByCode(dto.Country);

                string[] parts = dto.Email.Split('@');//xxx@a.com

                #region 搜索引擎判断 爬虫判断

                //这3个不为空 说明广告带着地址哩  -  也有可能是搜索引擎带着地址，这个要识别出来搜索引擎。
                if (dto.Location.IsEmpty() && dto.Referrer.IsEmpty())
                {
                    //没引荐@但应该也有值哩。
                    string[] refs = (Request.Headers["_ref"].FirstOrDefault() ?? string.Empty).Split("_|_"); //因为_ref也都没设置到位  ，“_ref”:“”。因为是demo，没传值就初始化，导致请求头有问题。
                    // An absent or empty header becomes "" and splits into one element, so it
                    // lands here just like a header without the separator. Segments after the
                    // second are ignored.
                    if (refs.Length < 2)
                    {
                        //_ref为空意味着，不是入口页首先打开的浏览器
                        model.Referrer = "获取引荐来源失败";
                        model.Location = "获取着陆地址失败";
                        // This fallback row keeps the document link, remark, country, company and
                        // email suffix, so the document can still be traced even though its source
                        // is unknown.
                        model.Type = (int)ReferrerRecordTypeEnum.Invalid;
                        model.SourceBillID = dto.SourceBillID;
                        model.ID = Guid.NewGuid();
                        model.CreateTime = DateTime.Now;
                        model.OwnSite = _REGSITE;
                        model.Remark = dto.Remark;
                        model.Country = countryName;
                        model.CompanyName = dto.CompanyName;
                        model.EmailSuffix = "@" + parts[1];
                        DbContext.Insert(model);

                        ExLogger.Log($"保存流量来源失败，未获取到_ref请求头信息, 参数：\r\n{dto.ToJsonString()}");
                        // Returning here skips the ad analysis below, which would have no landing
                        // URL to parse.
                        return;
                    }

                    var isGClid = refs[1].Contains("gclid=");//主要我们现在登常见的搜索引擎只有 google ，所以提取出来google的。
                    // Writing back into dto lets the shared assignments below handle
                    // header-derived and client-supplied values the same way.
                    dto.Location = refs[1];
                    dto.Referrer = isGClid ? "https://wwww.google.com/--CPC" : //gclid的url是由自己定义的
                        (refs[0].Contains("https://octopart.com") ? refs[0] + "--CPC" : refs[0]);//这个是octopart的大V推广的连接。都算作是自然的加--CPC 标识

                }

                #endregion


                model.Location = dto.Location;
                model.Referrer = dto.Referrer;
                // Type comes from the caller on this path. Only the missing-header path above
                // forces Invalid.
                model.Type = dto.Type;
                model.SourceBillID = dto.SourceBillID;
                model.ID = Guid.NewGuid();
                model.CreateTime = DateTime.Now;
                model.OwnSite = _REGSITE;
                model.Remark = dto.Remark;
                model.Country = countryName; 
                model.CompanyName = dto.CompanyName;
                model.EmailSuffix = "@" + parts[1];

                //广告匹配分析                
                var adQueryParam = new Uri(model.Location)?.Query?.TrimStart('?').UriQueryToInstance<AdReferrerRecordQueryParamDto>();
                // A record counts as advertising only when the landing URL carries a non-empty
                // utm_source. Other utm fields present without it are not stored.
                if (adQueryParam != null && !adQueryParam.utm_source.IsNullOrEmpty())
                {
                    // GetAdvertiseReferrerRecordPage reads only rows with this flag set to 1.
                    model.IsAdvertiseSource = 1;//标识为广告来源
                    model.UtmSource = adQueryParam.utm_source;
                    model.UtmMedium = adQueryParam.utm_medium;
                    model.CampaignId = adQueryParam.campaignid;
                    model.AdGroupId = adQueryParam.adgroupid;
                    model.Keyword = adQueryParam.keyword;
                    model.MatchType = adQueryParam.matchtype;
                    model.DeviceModel = adQueryParam.devicemodel;
                    model.Device = adQueryParam.device;
                    // A Location that is not an absolute URI makes new Uri throw. The catch below
                    // then logs it, and no row is inserted.
                    model.LocPhysicalMs = adQueryParam.loc_physical_ms;
                }

                DbContext.Insert(model);
            }
            catch (Exception ex)
            {
                ExLogger.Log($"保存流量来源失败，错误信息：\r\n{ex}");
            }
        }

        /// <summary>
        /// 获取引来源分页
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<ReferrerRecord> GetReferrerRecordPageList(ReferrerRecordQuery query)
        {
            var sql = DbContext.Query<ReferrerRecord>();
            if (!string.IsNullOrEmpty(query.Location))
            {
                // Every text filter uses Contains, so it matches any substring in the stored
                // value.
                sql = sql.Where(a => a.Location.Contains(query.Location));
            }

            if (!string.IsNullOrEmpty(query.Referrer))
            {
                sql = sql.Where(a => a.Referrer.Contains(query.Referrer));
            }

            // Type and OwnSite values of zero or below mean "no filter".
            if ((int)query.Type > 0)
            {
                sql = sql.Where(a => a.Type == query.Type.ToInt());
            }

            if (query.OwnSite.ToInt32() > 0)
            {
                sql = sql.Where(a => a.OwnSite == query.OwnSite);
            }

            if (!string.IsNullOrEmpty(query.Country))
            {
                sql = sql.Where(a => a.Country.Contains(query.Country));//所属国家模糊查询
            }

            if (!string.IsNullOrEmpty(query.Remark))
            {
                sql = sql.Where(a => a.Remark.Contains(query.Remark));
            }

            if (!string.IsNullOrEmpty(query.CompanyName))
            {
                sql = sql.Where(a => a.CompanyName.Contains(query.CompanyName));
            }

            if (!string.IsNullOrEmpty(query.EmailSuffix))
            {
                sql = sql.Where(a => a.EmailSuffix.Contains(query.EmailSuffix));//邮箱客户ID模糊查询
            }

            //限定时间
            if (query.StartTime.HasValue)
            {
                // Both time bounds are inclusive.
                sql = sql.Where(a => a.CreateTime >= query.StartTime);
            }
            if (query.EndTime.HasValue)
            {
                sql = sql.Where(a => a.CreateTime <= query.EndTime);
            }

            // Newest first, and the page is cut after all filters have been applied.
            sql = sql.OrderByDesc(a => a.CreateTime);
            var pageList = sql.ToPageList(query);            
            // This enrichment runs after paging, so it costs one BomMaster query per
            // RequestForQuotation row on the page. The counts are set only on the returned objects
            // and are not saved.
            pageList.ForEach(a =>
            {
                if ((int)a.Type == ReferrerRecordTypeEnum.RequestForQuotation.ToInt())
                {
                    var bom = DbContext.Query<BomMaster>().FirstOrDefault(b => b.BMID == a.SourceBillID);
                    if (bom != null)
                    {
                        a.DetailCount = bom.DetailCount;
                        a.NoStockCount = bom.NoStockCount;
                    }                    
                }
            });
            return pageList.MapTo<PageResult<ReferrerRecord>>();
        }

        /// <summary>
        /// 获取广告来源页列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<AdvertiseReferrerRecordDto> GetAdvertiseReferrerRecordPage(AdvertiseReferrerRecordQuery query)
        {
            // A type is required because it decides which document table the records are joined to
            // below.
            if (!query.Type.HasValue)
                throw new Warning("请选择流量来源类型！");

            // WhereIf adds each predicate only when its condition is true, so empty criteria leave
            // the query unrestricted.
            var sqlReferrerRecord = DbContext.Query<ReferrerRecord>()
              .Where(a => a.IsAdvertiseSource == 1)  // 广告有效
              .WhereIf(!query.Location.IsNullOrEmpty(), a => a.Location.Contains(query.Location))
              .WhereIf(query.Type.ToInt() > 0, a => a.Type == query.Type.ToInt())
              .WhereIf(!query.Remark.IsNullOrEmpty(), a => a.Remark.Contains(query.Remark))
              .WhereIf(!query.UtmSource.IsNullOrEmpty(), a => a.UtmSource.Contains(query.UtmSource))
              .WhereIf(!query.UtmMedium.IsNullOrEmpty(), a => a.UtmMedium.Contains(query.UtmMedium))
              .WhereIf(!query.Keyword.IsNullOrEmpty(), a => a.Keyword.Contains(query.Keyword))
              .WhereIf(!query.CampaignId.IsNullOrEmpty(), a => a.CampaignId.Contains(query.CampaignId))
              .WhereIf(!query.AdGroupId.IsNullOrEmpty(), a => a.AdGroupId.Contains(query.AdGroupId))
              .WhereIf(query.StartTime.HasValue, a => a.CreateTime >= query.StartTime)   //限定时间           
              .WhereIf(query.EndTime.HasValue, a => a.CreateTime <= query.EndTime);      //限定时间      

            IQuery<AdvertiseReferrerRecordDto> sqlSource = null;

            // Each document query is projected into the same DTO shape, so the inner join below
            // can treat every type alike through SourceId.
            if (query.Type == ReferrerRecordTypeEnum.Register)
                sqlSource = DbContext.Query<Company>()
                    .Select(company => new AdvertiseReferrerRecordDto { SourceId = company.CompanyID.Value, SourceNo = company.CompanyCode, SourceTime = company.CreateTime, Remark = company.Remark, PartNo = "" });
            // The left join to BomDetail yields one row per detail line, so a record linked to a
            // BOM with three parts appears three times, each time with a different PartNo.
            if (query.Type == ReferrerRecordTypeEnum.RequestForQuotation)
                sqlSource = DbContext.Query<BomMaster>().LeftJoin<BomDetail>((main, detail) => main.BMID == detail.BMID)
                    .Select((main, detail) => new AdvertiseReferrerRecordDto { SourceId = main.BMID.Value, SourceNo = main.BomNo, SourceTime = main.CreateTime, PartNo = detail.PartNo, Remark = main.Remark });
            // Both sales order types use the same order tables, again with one row per order line.
            if (query.Type == ReferrerRecordTypeEnum.SalesOrder || query.Type == ReferrerRecordTypeEnum.QuicklySalesOrder)
                sqlSource = DbContext.Query<SalesOrder>().LeftJoin<SalesOrderLine>((main, detail) => main.OrderID == detail.OrderID)
                    .Select((main, detail) => new AdvertiseReferrerRecordDto { SourceId = main.OrderID.Value, SourceNo = main.OrderNo, SourceTime = main.CreateTime, PartNo = detail.PartNo, Remark = main.Remark });

            // For non-Invalid types, only records whose SourceBillID matches a document survive
            // the inner join. Remark and SourceTime then come from the document, not from the
            // record.
            var pageList = ((query.Type != ReferrerRecordTypeEnum.Invalid) ? sqlReferrerRecord.InnerJoin(sqlSource, (record, ad) => record.SourceBillID == ad.SourceId).Select((record, ad) => new AdvertiseReferrerRecordDto
            {
                Id = record.ID.Value,
                CampaignId = record.CampaignId,
                AdGroupId = record.AdGroupId,
                Keyword = record.Keyword,
                LandingPage = record.Location,
                Remark = ad.Remark,
                SourceId = ad.SourceId,
                SourceNo = ad.SourceNo,
                SourceTime = ad.SourceTime,
                UtmSource = record.UtmSource,
                UtmMedium = record.UtmMedium,
                PartNo = ad.PartNo,
                Type = record.Type,
                ReferrerRecordCreateTime = record.CreateTime,
            }) : sqlReferrerRecord.Select(s => new AdvertiseReferrerRecordDto
            {
                Id = s.ID.Value,
                CampaignId = s.CampaignId,
                AdGroupId = s.AdGroupId,
                Keyword = s.Keyword,
                LandingPage = s.Location,
                Remark = s.Remark,
                SourceId = s.SourceBillID.Value,
                SourceNo = "",
                SourceTime = s.CreateTime,
                UtmSource = s.UtmSource,
                UtmMedium = s.UtmMedium,
                PartNo = "",
                Type = s.Type,
                ReferrerRecordCreateTime = s.CreateTime,
            }))
            .OrderByDesc(a => a.SourceTime)
            .ToPageList(query);

            return pageList.MapTo<PageResult<AdvertiseReferrerRecordDto>>();
        }

        /// <summary>
        /// 获取引荐来源详情
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<ReferrerRecordDetai> GetReferrerRecordDetail(Guid? id, int type)
        {
            // A null id converts to Guid.Empty here and is rejected along with it.
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到单据ID");
            }
            // Type values below 2 are refused here. Any other type that is not RequestForQuotation
            // is read as a sales order below.
            if (type.ToInt32() < 2)
            {
                throw new Warning("当前单据状态不可查看详情");
            }

            List<ReferrerRecordDetai> Details = new List<ReferrerRecordDetai>();

            if (type == ReferrerRecordTypeEnum.RequestForQuotation.ToInt())
            {
                // The id is treated as a BOM ID (BMID) here and as an order ID in the else branch.
                var bomDetails = DbContext.Query<BomDetail>().Where(a => a.BMID == id).ToList();

                foreach (var detail in bomDetails)
                {
                    var model = new ReferrerRecordDetai()
                    {
                        PartNo = detail.PartNo,
                        MFG = detail.MFG,
                        Package = detail.Package,
                        Qty = detail.InquireQty,
                        NoStock = detail.NoStock,
                    };
                    Details.Add(model);
                }
            }
            else
            {
                // If no lines match, the loop adds nothing and an empty list is returned.
                var orderLines = DbContext.Query<SalesOrderLine>().Where(a => a.OrderID == id).ToList();

                foreach (var detail in orderLines)
                {
                    var model = new ReferrerRecordDetai()
                    {
                        PartNo = detail.PartNo,
                        MFG = detail.MFG,
                        Package = detail.Package,
                        Qty = detail.Qty
                    };
                    Details.Add(model);
                }
            }

            // Items stay in the order the database returned them, because no sort is applied.
            return Details;
        }

        /// <summary>
        /// 补全来源记录的单据信息和国家
        /// </summary>
        /// <returns></returns>
        public string CompleReferrerRecord()
        {
            // Every record is loaded into memory and processed one at a time, with a separate
            // query per lookup.
            var referrerRecords = DbContext.Query<ReferrerRecord>().ToList();

            referrerRecords.ForEach(a =>
            {
                // Only null values are filled. An empty string counts as already set and is left
                // alone.
                if (a.Remark == null)
                {
                    if (a.Type == ReferrerRecordTypeEnum.RequestForQuotation.ToInt())
                    {

                        var bom = DbContext.Query<BomMaster>()
                            .FirstOrDefault(b => b.BMID == a.SourceBillID);

                        if (bom != null)
                        {
                            // For a BOM, the backfilled Remark is its BomNo. For orders, it is the
                            // OrderNo.
                            a.Remark = bom.BomNo;
                            DbContext.Update(a);
                        }
                    }
                    else if (a.Type == ReferrerRecordTypeEnum.SalesOrder.ToInt() || a.Type == ReferrerRecordTypeEnum.QuicklySalesOrder.ToInt())
                    {
                        var salerOrder = DbContext.Query<SalesOrder>()
                                       .FirstOrDefault(b => b.OrderID == a.SourceBillID);

                        if (salerOrder != null)
                        {
                            a.Remark = salerOrder.OrderNo;
                            DbContext.Update(a);
                        }
                    }

                }

                // This check runs independently of the Remark step, so one record can be updated
                // twice in a single pass.
                if (a.Country == null)
                {
                    if (a.Type == ReferrerRecordTypeEnum.RequestForQuotation.ToInt())
                    {

                        var bom = DbContext.Query<BomMaster>()
                            .FirstOrDefault(b => b.BMID == a.SourceBillID);

                        if (bom != null)
                        {
                            // A BOM stores its own Country, while an order's country comes from
                            // its company, which needs a second lookup.
                            a.Country = bom.Country;
                            DbContext.Update(a);
                        }
                    }
                    else if (a.Type == ReferrerRecordTypeEnum.SalesOrder.ToInt() || a.Type == ReferrerRecordTypeEnum.QuicklySalesOrder.ToInt())
                    {
                        var salerOrder = DbContext.Query<SalesOrder>()
                                       .FirstOrDefault(b => b.OrderID == a.SourceBillID);

                        // The company is looked up only when the order exists, which avoids
                        // reading CompanyID from a null order.
                        var comPany = salerOrder == null ? null : DbContext.Query<Company>()
                            .FirstOrDefault(b => b.CompanyID == salerOrder.CompanyID);

                        if (salerOrder != null && comPany != null)
                        {
                            a.Country = comPany.Country;
                            DbContext.Update(a);
                        }
                    }

                }
            });

            // The same message is returned whether zero or many records were updated.
            return "补全完成";
        }
    }
}
