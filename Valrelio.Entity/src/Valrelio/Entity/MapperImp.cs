/*
 * Registers how data is copied between product search results, category and manufacturer records,
 * company, contact, BOM and order entities, and the parameter objects sent to ERP and mall
 * services, plus the data-sync settings. Register receives a mapper configuration and declares one
 * source-to-target pair per CreateMap call; each chained Map sets one target property from an
 * expression over the source. Pairs with no Map calls rely on the mapping library's default
 * matching. TranSite is used inside two of these expressions to turn a numeric site code into a
 * label.
 */
using Valrelio.Entity.Dtos;
using Valrelio.Entity.Dtos.InputDtos;
using Valrelio.Entity.Dtos.OutputDtos;
using Valrelio.Entity.Model;
using Satan.DirectEntry.Dtos;
using TALVARIO.AutoMapper;
using TALVARIO.AutoMapper.Attibutes;
using TALVARIO.Util;
using StockRecord = Valrelio.Entity.Model.StockRecord;

namespace Valrelio.Entity
{
    /// <summary>
    /// Holds no state; Register is the only place mappings are declared, so it has to run before
    /// any mapping between these types is requested.
    /// </summary>
    public class MapperImp : IMapper
    { 
        public void Register(IMapperConfiguration mapper)
        {
            // ValrelioPartNo joins three source values with hyphens, so MFGID 12, CategoryID 7 and
            // MFGPartNo "X1" give "12-7-X1".
            mapper.CreateMap<SearchListDto, ProductEx>()
                    .Map(t => t.ProductID, f => f.PID)
                    .Map(t => t.PartNo, f => f.MFGPartNo)
                    .Map(t => t.ValrelioPartNo, f => f.MFGID + "-" + f.CategoryID + "-" + f.MFGPartNo);

            mapper.CreateMap<ProductResponse, ProductEx>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo);

            mapper.CreateMap<ProductResponse, Product>()
               .Map(t => t.ProductID, f => f.PID)
               .Map(t => t.PartNo, f => f.MFGPartNo);

            // PicUrl takes the first entry of PicList, or null when the list is empty.
            // ValrelioPartNo is built like the search-list version but uses PartNo rather than
            // MFGPartNo.
            mapper.CreateMap<ProductModel, ProductEx>()
               .Map(t => t.ProductID, f => f.PID)
               .Map(t => t.PicList, f => f.PicList)
               .Map(t => t.PicUrl, f => f.PicList.FirstOrDefault())
               .Map(t => t.ValrelioPartNo, f => f.MFGID + "-" + f.CategoryID + "-" + f.PartNo)
               .Map(t => t.AttributeList, f => f.AttributeDetails);

            mapper.CreateMap<ComparisonPro, ProductEx>()
            .Map(t => t.ProductID, f => f.PID)
            .Map(t => t.PicUrl, f => f.PicList.FirstOrDefault());

            // This ProductResponse-to-Product pair also fills PicUrl from the first entry of
            // PicUrlList, which is null when that list is empty.
            mapper.CreateMap<ProductResponse, Product>()
            .Map(t => t.ProductID, f => f.PID)
            .Map(t => t.PicUrl, f => f.PicUrlList.FirstOrDefault())
            .Map(t => t.PartNo, f => f.MFGPartNo);

            mapper.CreateMap<AttributesModel, AttributeList>();
            mapper.CreateMap<ProductCompareModels, CompareProductItem>();
            mapper.CreateMap<Products, ProductEx>()
                .Map(t => t.ProductID, f => f.PID);

            mapper.CreateMap<Products, Product>()
               .Map(t => t.ProductID, f => f.PID);

            mapper.CreateMap<ProductInputDto, Product>();

            // CustomName goes through Standardization.ToStandName, and GoodsCount converts Number
            // with ToInt32.
            mapper.CreateMap<Info_ChildCategory, CategoryOutputDto>()
                .Map(t => t.CustomName, f => Standardization.ToStandName(f.CategoryName))
                .Map(t => t.GoodsCount, f => f.Number.ToInt32());

            // The category name and the parent category name both go through ToStandName, so both
            // carry standardized names.
            mapper.CreateMap<CategoryResp, CategoryOutputDto>()
                .Map(t => t.ParentID, f => f.ParentID)
                .Map(t => t.CategoryName, f => f.Category)
                .Map(t => t.CustomName, f => f.Category.ToStandName())
                .Map(t => t.GoodsCount, f => f.CategoryNumber.ToInt32())
                .Map(t => t.ParentCustomName, f => f.ParentCategory.ToStandName());

            // CustomName comes from the English name, and GoodsCount from Number converted with
            // ToInt32.
            mapper.CreateMap<Info_Mfgs, ManufacturerDto>()
               .Map(t => t.Image, f => f.MfgIconPath)
               .Map(t => t.GoodsCount, f => f.Number.ToInt32())
               .Map(t => t.CustomName, f => f.EnName)
               .Map(t => t.OldMfgId, f => f.OldMFGID);

            // Renames ManufacturerDto fields to Manufacturer fields; AliasName comes from CMFG and
            // StandardName from EnName.
            mapper.CreateMap<ManufacturerDto, Manufacturer>()
            .Map(t => t.Id, f => f.MfgID)
            .Map(t => t.Name, f => f.MfgName)
            .Map(t => t.ImagePath, f => f.Image)
            .Map(t => t.ProductCount, f => f.GoodsCount)
            .Map(t => t.StandardName, f => f.EnName)
            .Map(t => t.AliasName, f => f.CMFG)
            .Map(t => t.WebSiteLink, f => f.WebSite);

            mapper.CreateMap<RelatedProductInfo, ProductEx>()
            .Map(t => t.ProductID, f => f.PID);

            mapper.CreateMap<ReplaceProducts, ProductEx>()
            .Map(t => t.ProductID, f => f.PID);

            mapper.CreateMap<Info_AllCategory, CategoryOutputDto>()
                .Map(t => t.CustomName, f => Standardization.ToStandName(f.CategoryName))
                .Map(t => t.GoodsCount, f => f.TotalCount.ToInt32());

            mapper.CreateMap<Info_AllCategory, PCategoryOutputDto>()
            .Map(t => t.CustomName, f => Standardization.ToStandName(f.CategoryName))
            .Map(t => t.GoodsCount, f => f.TotalCount.ToInt32());

            mapper.CreateMap<AttributeTableDto, ProductEx>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo)
                .Map(t => t.AttributeList, f => f.ProductAttributes);

            mapper.CreateMap<ProductIndex, ProductRequest>()
                .Map(t => t.PID, f => f.ProductID)
                .Map(t => t.MFGPartNo, f => f.PartNo);

            // ErpCompanyId is always set to 0. For country codes CHN, HKG and TWN the address runs
            // from largest to smallest unit, so State "S", City "C", Address "A" gives "S C A";
            // any other country gives "A C S".
            mapper.CreateMap<BomMaster, ErpCustomerInfo>()
                .Map(t => t.CompanyId, f => f.CompanyID.ToStringHasNull())
                .Map(t => t.ErpCompanyId, f => 0)
                .Map(t => t.Contacts, f => f.Contact)
                .Map(t => t.Address, f => (f.Country == "CHN" || f.Country == "HKG" || f.Country == "TWN") ? f.State + " " + f.City + " " + f.Address : f.Address + " " + f.City + " " + f.State);

            // Uses the same address ordering and the constant ErpCompanyId 0 as the BomMaster
            // mapping, and also copies Remark into Comment.
            mapper.CreateMap<Company, ErpCustomerInfo>()
                .Map(t => t.CompanyId, f => f.CompanyID.ToStringHasNull())
                .Map(t => t.ErpCompanyId, f => 0)
                .Map(t => t.Contacts, f => f.Contact)
                .Map(t => t.Comment, f => f.Remark)
                .Map(t => t.Address, f => (f.Country == "CHN" || f.Country == "HKG" || f.Country == "TWN") ? f.State + " " + f.City + " " + f.Address : f.Address + " " + f.City + " " + f.State);

            mapper.CreateMap<Contact, ErpCustomerInfo>()
                .Map(t => t.Contacts, f => f.ContactName)
                .Map(t => t.Other, f => f.Fax);

            // Builds mall customer parameters with the same three-country address rule; Telephone
            // becomes Phone.
            mapper.CreateMap<Company, MallCustomParamter>()
                .Map(t => t.CompanyId, f => f.CompanyID.ToStringHasNull())
                .Map(t => t.ErpCompanyId, f => 0)
                .Map(t => t.Comment, f => f.Remark)
                .Map(t => t.Phone, f => f.Telephone)
                .Map(t => t.Address, f => (f.Country == "CHN" || f.Country == "HKG" || f.Country == "TWN") ? f.State + " " + f.City + " " + f.Address : f.Address + " " + f.City + " " + f.State);

            mapper.CreateMap<Contact, MallContact>()
                .Map(t => t.Contacts, f => f.ContactName);


            #region Bom
            // The BOM line id BDID becomes a string Id, and the requested quantity InquireQty
            // becomes Quantity.
            mapper.CreateMap<BomDetail, OrderItem>()
                .Map(t => t.Id, f => f.BDID.ToStringHasNull())
                .Map(t => t.PartNo, f => f.PartNo)
                .Map(t => t.Manufacturer, f => f.MFG)
                .Map(t => t.Package, f => f.Package)
                .Map(t => t.DateCode, f => f.DateCode)
                .Map(t => t.LeadTime, f => f.LeadTime)
                .Map(t => t.Quantity, f => f.InquireQty)
                .Map(t => t.TargetPrice, f => f.TargetPrice);

            // SourceMall is the label TranSite gives for RegSite after ToInt32, so RegSite 3 gives
            // "TWC" and RegSite 9 gives "VALRELIO".
            mapper.CreateMap<BomMaster, RfqParameter>()
                .Map(t => t.Id, f => f.BMID.ToStringHasNull())
                .Map(t => t.No, f => f.BomNo)
                .Map(t => t.SourceMall, f => TranSite(f.RegSite.ToInt32()))
                .Map(t => t.Comment, f => f.Remark);
            #endregion

            // The registration user name is stored as the contact's Email.
            mapper.CreateMap<RegisterInputDto, Contact>()
                .Map(t => t.ContactName, f => f.Contact)
                .Map(t => t.Email, f => f.UserName);

            mapper.CreateMap<BomMaster, Contact>()
             .Map(t => t.ContactName, f => f.Contact);

            mapper.CreateMap<CompanyInputDto, Contact>()
               .Map(t => t.ContactName, f => f.Contact);

            mapper.CreateMap<RegisterInputDto, CompanyInputDto>()
                .Map(t => t.Email, f => f.UserName);

            // Goes the other way for users: the contact's Email becomes UserName and ContactName
            // becomes NickName.
            mapper.CreateMap<Contact, User>()
                .Map(t => t.NickName, f => f.ContactName)
                .Map(t => t.UserName, f => f.Email);

            #region Order
            // FreightSettleMethod is 3 when UseAccount converts to true and 2 otherwise.
            // SourceMall uses TranSite as in the BOM mapping.
            mapper.CreateMap<SalesOrderEx, MallOrderParameter>()
                .Map(t => t.Id, f => f.OrderID.ToStringHasNull())
                .Map(t => t.No, f => f.OrderNo)
                .Map(t => t.MallCompanyId, f => f.CompanyID)
                .Map(t => t.ExchangeRate, f => f.CNYExchangeRate)
                .Map(t => t.FreightFee, f => f.Freight)
                .Map(t => t.ServiceFee, f => f.HandlingCharge)
                .Map(t => t.Discount, f => f.Allowance)
                .Map(t => t.FreightCompany, f => f.ShipmentMethod)
                .Map(t => t.FreightSettleAccount, f => f.ExpressAccount)
                .Map(t => t.FreightSettleMethod, f => f.UseAccount.ToBooleanHasNull() ? 3 : 2)
                .Map(t => t.SourceMall, f => TranSite(f.RegSite.ToInt32()))
                .Map(t => t.MallRemark, f => f.CRemark);

            mapper.CreateMap<Contact, MallOrderParameter>()
                .Map(t => t.Contact, f => f.ContactName)
                .Map(t => t.ContactNumber, f => f.Telephone);

            // Adds the country name CountryN to the address: first for CHN, HKG and TWN, as in "N
            // S C A", and last for any other country, as in "A C S N".
            mapper.CreateMap<OrderAddress, ContactAddress>()
                .Map(t => t.Phone, f => f.Telephone)
                .Map(t => t.Address, f => (f.Country == "CHN" || f.Country == "HKG" || f.Country == "TWN") ? f.CountryN + " " + f.State + " " + f.City + " " + f.Address : f.Address + " " + f.City + " " + f.State + " " + f.CountryN);

            // OrderLineID, Qty and UnitPrice are renamed to Id, Quantity and Price.
            mapper.CreateMap<SalesOrderLine, MallOrderParameterItem>()
                .Map(t => t.Id, f => f.OrderLineID)
                .Map(t => t.Quantity, f => f.Qty)
                .Map(t => t.Price, f => f.UnitPrice);
            #endregion

            #region 热门搜索
                // Index comes from PartNo through SubStr(1), and CreateTime is the local time at
                // the moment the mapping runs, not the time Register ran.
                mapper.CreateMap<PopularSearchIDto, PopularSearches>()
                .Map(t => t.Index, f => f.PartNo.SubStr(1))
                .Map(t => t.CreateTime, f => DateTime.Now);
            #endregion

            #region 库存筛选
            // Stock and price filters use the same field mapping; each stamps CreateTime with the
            // local time when the mapping runs.
            mapper.CreateMap<ProductIndexModel, StockFilter>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo)
                .Map(t => t.LinkUrl, f => f.Url)
                .Map(t => t.CreateTime, f => DateTime.Now);
            #endregion

            #region 价格筛选
            mapper.CreateMap<ProductIndexModel, PriceFilter>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo)
                .Map(t => t.LinkUrl, f => f.Url)
                .Map(t => t.CreateTime, f => DateTime.Now);
            #endregion

            #region 数据同步
            mapper.CreateMap<Model.DataSyncLog, Dtos.DataSyncLogDto>();
            mapper.CreateMap<SiteMap,SiteMapDto>();
            // EnableApiCache becomes true only when the stored value is 1; any other number maps
            // to false.
            mapper.CreateMap<Route,RouteDto>()
                .Map(t => t.EnableApiCache, s => s.EnableApiCache == 1);
            // Setting stores IsSyncToSatanErp as a number; only 1 reads as true.
            mapper.CreateMap<Setting,SettingDto>()
                .Map(t=>t.IsSyncToSatanErp,f=> f.IsSyncToSatanErp == 1);
            // The reverse mapping writes 1 for true and 0 for false, so a stored value such as 2
            // reads as false and comes back as 0 after a round trip.
            mapper.CreateMap<SettingDto, Setting>()
                .Map(t => t.IsSyncToSatanErp, f => f.IsSyncToSatanErp? 1:0);
            #endregion
        }

        /// <summary>
        /// Turns a numeric shop-site code into a short site label. Codes 2, 3 and 4 have their own
        /// labels; every other value, including 0 and negative codes, falls back to "VALRELIO".
        /// </summary>
        public string TranSite(int regSite)
        {
            // The empty initial value is never returned, because the default branch assigns a
            // label to every code not matched by a case.
            string rStr = string.Empty;
            switch (regSite)
            {
                case 2:
                    rStr = "MOS";
                    break;
                case 3:
                    rStr = "TWC";
                    break;
                case 4:
                    rStr = "INS";
                    break;
                default:
                    rStr = "VALRELIO";
                    break;
            }

            return rStr;
        }
    }
}
