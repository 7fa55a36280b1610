/*
 * Registers the object-to-object maps between catalogue, quote, order and alternative-product
 * types. Register receives the mapper configuration and adds one CreateMap per source and target
 * pair. Each Map call sets a named target member from an expression over the source, for renamed
 * fields, computed strings or constants. TranSite turns a numeric registration site into the site
 * code written to SourceMall on the quote and order parameters.
 */
using BELRIVEL.Entity.Dtos.OutputDtos;
using Valrelio.Entity.Response;
using Valrelio.Entity.Dtos;
using BELRIVEL.Entity.Dtos;
using BELRIVEL.Entity.Dtos.PageDtos;
using Valrelio.Entity.Model;
using BELRIVEL.Entity.Model;
using BELRIVEL.Entity.Request;
using BELRIVEL.Entity.Response;
using TALVARIO.AutoMapper;
using TALVARIO.EntityBase;
using TALVARIO.Util;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// Holds no fields, so Register and TranSite depend only on their arguments.
    /// </summary>
    public class MapperImp : IMapper
    {
        public void Register(IMapperConfiguration mapper)
        {
            // ValrelioPartNo joins manufacturer id, category id and part number with hyphens. For
            // example, MFGID 12, CategoryID 34 and MFGPartNo "X1" give "12-34-X1".
            mapper.CreateMap<SearchListDto, ProductEx>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo)
                .Map(t => t.ValrelioPartNo, f => f.MFGID + "-" + f.CategoryID + "-" + f.MFGPartNo);
            // PID becomes ProductID and MFGPartNo becomes PartNo, the same renaming that several
            // of the following product maps apply.
            mapper.CreateMap<ProductResponse, ProductEx>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo);
            mapper.CreateMap<ProductResponse, Product>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo);
            // PicUrl is the first entry of PicList, so an empty list leaves it null.
            // ValrelioPartNo uses the same hyphen pattern as above, but built from PartNo rather
            // than MFGPartNo.
            mapper.CreateMap<ProductModel, ProductEx>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PicList, f => f.PicList)
                .Map(t => t.PicUrl, f => f.PicList.FirstOrDefault())
                .Map(t => t.ValrelioPartNo, f => f.MFGID + "-" + f.CategoryID + "-" + f.PartNo)
                .Map(t => t.AttributeList, f => f.AttributeDetails);
            // Only the first picture is kept as PicUrl. The category and parent names come from
            // the source's Category and ParentCategory strings, and the parent id from ParentID.
            mapper.CreateMap<ComparisonPro, ProductEx>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PicUrl, f => f.PicList.FirstOrDefault())
                .Map(t => t.ParentCategoryId, f => f.ParentID)
                .Map(t => t.ParentCategoryName, f => f.ParentCategory)
                .Map(t => t.CategoryName, f => f.Category);
            // In this map PicUrl comes from the first entry of PicUrlList, and is null when that
            // list is empty.
            mapper.CreateMap<ProductResponse, Product>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PicUrl, f => f.PicUrlList.FirstOrDefault())
                .Map(t => t.PartNo, f => f.MFGPartNo);
            mapper.CreateMap<AttributesModel, AttributeList>();
            mapper.CreateMap<ProductCompareModels, CompareProductItem>()
                .Map(t => t.ProductUrl, f => f.PartNoUrl);
            mapper.CreateMap<Products, ProductEx>()
                .Map(t => t.ProductID, f => f.PID);
            mapper.CreateMap<Products, Product>()
                .Map(t => t.ProductID, f => f.PID);
            mapper.CreateMap<ProductInputDto, Product>();
            // CustomName is the category name passed through ToStandName, and GoodsCount is Number
            // converted with ToInt32.
            mapper.CreateMap<Info_ChildCategory, CategoryOutputDto>()
                .Map(t => t.CustomName, f => f.CategoryName.ToStandName())
                .Map(t => t.GoodsCount, f => f.Number.ToInt32());

            // Unlike the child-category map, the names here come from Category and ParentCategory,
            // and both the category and its parent get a ToStandName form.
            mapper.CreateMap<CategoryResp, CategoryOutputDto>()
                .Map(t => t.ParentID, f => f.ParentID)
                .Map(t => t.CategoryName, f => f.Category)
                .Map(t => t.CustomName, f => f.Category.ToStandName())
                .Map(t => t.GoodsCount, f => f.CategoryNumber.ToInt32())
                .Map(t => t.ParentCustomName, f => f.ParentCategory.ToStandName());

            // The manufacturer's English name becomes CustomName here, and the ManufacturerDto to
            // Manufacturer map below takes that same EnName as StandardName.
            mapper.CreateMap<Info_Mfgs, ManufacturerDto>()
                .Map(t => t.Image, f => f.MfgIconPath)
                .Map(t => t.GoodsCount, f => f.Number.ToInt32())
                .Map(t => t.CustomName, f => f.EnName)
                .Map(t => t.OldMfgId, f => f.OldMFGID);
            // CMFG becomes AliasName, and the GoodsCount filled by the previous map becomes
            // ProductCount.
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
            // Both category DTO forms take GoodsCount from TotalCount here, not from Number as the
            // child-category map does.
            mapper.CreateMap<Info_AllCategory, CategoryOutputDto>()
                .Map(t => t.CustomName, f => f.CategoryName.ToStandName())
                .Map(t => t.GoodsCount, f => f.TotalCount.ToInt32());
            mapper.CreateMap<Info_AllCategory, PCategoryOutputDto>()
                .Map(t => t.CustomName, f => f.CategoryName.ToStandName())
                .Map(t => t.GoodsCount, f => f.TotalCount.ToInt32());
            mapper.CreateMap<AttributeTableDto, ProductEx>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo)
                .Map(t => t.AttributeList, f => f.ProductAttributes);
            // Reverses the ProductID and PartNo renaming, back to PID and MFGPartNo for a request.
            mapper.CreateMap<ProductIndex, ProductRequest>()
                .Map(t => t.PID, f => f.ProductID)
                .Map(t => t.MFGPartNo, f => f.PartNo);

            // Address order depends on Country. For "CHN", "HKG" or "TWN" it is State, City,
            // Address, for example "S C A". For any other code it is Address, City, State, giving
            // "A C S". ErpCompanyId is set to 0 and CompanyId is the id as a string.
            mapper.CreateMap<BomMaster, ErpCustomerInfo>()
                .Map(t => t.CompanyId, f => f.CompanyID.ToStringHasNull())
                .Map(t => t.ErpCompanyId, f => 0)
                .Map(t => t.Contacts, f => f.Contact)
                .Map(t => t.Address, f => (f.Country == "CHN" || f.Country == "HKG" || f.Country == "TWN") ? (f.State + " " + f.City + " " + f.Address) : f.Address + " " + f.City + " " + f.State);

            // Uses the same address rule and zero ErpCompanyId as the BomMaster map, and the
            // company's Remark goes to Comment.
            mapper.CreateMap<Company, ErpCustomerInfo>()
                .Map(t => t.CompanyId, f => f.CompanyID.ToStringHasNull())
                .Map(t => t.ErpCompanyId, f => 0)
                .Map(t => t.Contacts, f => f.Contact)
                .Map(t => t.Comment, f => f.Remark)
                .Map(t => t.Address, f => (f.Country == "CHN" || f.Country == "HKG" || f.Country == "TWN") ? (f.State + " " + f.City + " " + f.Address) : f.Address + " " + f.City + " " + f.State);

            // A contact fills only the contact fields of ErpCustomerInfo, with Fax carried in
            // Other.
            mapper.CreateMap<Contact, ErpCustomerInfo>()
                .Map(t => t.Contacts, f => f.ContactName)
                .Map(t => t.Other, f => f.Fax);
            // Applies the country-dependent address rule again, with Telephone as Phone.
            mapper.CreateMap<Company, MallCustomParamter>()
                .Map(t => t.CompanyId, f => f.CompanyID.ToStringHasNull())
                .Map(t => t.ErpCompanyId, f => 0)
                .Map(t => t.Comment, f => f.Remark)
                .Map(t => t.Phone, f => f.Telephone)
                .Map(t => t.Address, f => (f.Country == "CHN" || f.Country == "HKG" || f.Country == "TWN") ? (f.State + " " + f.City + " " + f.Address) : f.Address + " " + f.City + " " + f.State);
            mapper.CreateMap<Contact, MallContact>()
                .Map(t => t.Contacts, f => f.ContactName);

            // Each requirement line becomes an order item: the line id as a string, MFG as
            // Manufacturer and InquireQty as Quantity.
            mapper.CreateMap<BomDetail, OrderItem>()
                .Map(t => t.Id, f => f.BDID.ToStringHasNull())
                .Map(t => t.PartNo, f => f.PartNo)
                .Map(t => t.Manufacturer, f => f.MFG)
                .Map(t => t.Package, f => f.Package)
                .Map(t => t.DateCode, f => f.DateCode)
                .Map(t => t.LeadTime, f => f.LeadTime)
                .Map(t => t.Quantity, f => f.InquireQty)
                .Map(t => t.TargetPrice, f => f.TargetPrice);

            // SourceMall is the site code from TranSite. For example, a RegSite equal to
            // RegistrationFromSite.Ins gives "INS".
            mapper.CreateMap<BomMaster, RfqParameter>()
                .Map(t => t.Id, f => f.BMID.ToStringHasNull())
                .Map(t => t.No, f => f.BomNo)
                .Map(t => t.SourceMall, f => TranSite(f.RegSite.ToInt32()))
                .Map(t => t.Comment, f => f.Remark);

            // Registration input treats UserName as the email address, both here and in the map to
            // CompanyInputDto.
            mapper.CreateMap<RegisterInputDto, Contact>()
                .Map(t => t.ContactName, f => f.Contact)
                .Map(t => t.Email, f => f.UserName);

            mapper.CreateMap<BomMaster, Contact>()
                .Map(t => t.ContactName, f => f.Contact);

            mapper.CreateMap<CompanyInputDto, Contact>()
                .Map(t => t.ContactName, f => f.Contact);

            mapper.CreateMap<RegisterInputDto, CompanyInputDto>()
                .Map(t => t.Email, f => f.UserName);

            // The contact's Email becomes UserName and ContactName becomes NickName. This is the
            // same email that CheckAndSaveUser uses to find a member.
            mapper.CreateMap<Contact, User>()
                .Map(t => t.NickName, f => f.ContactName)
                .Map(t => t.UserName, f => f.Email);

            // FreightSettleMethod is 3 when UseAccount converts to true and 2 otherwise. The
            // order's CNY rate, freight, handling charge and allowance become ExchangeRate,
            // FreightFee, ServiceFee and Discount.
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

            // Fills the contact name and phone of an order parameter from a Contact, separately
            // from the order map.
            mapper.CreateMap<Contact, MallOrderParameter>()
               .Map(t => t.Contact, f => f.ContactName)
               .Map(t => t.ContactNumber, f => f.Telephone);

            // Follows the same country rule as the customer maps, with the country name added. For
            // "CHN", "HKG" or "TWN" CountryN leads, as in "N S C A". Otherwise it comes last, as
            // in "A C S N".
            mapper.CreateMap<OrderAddress, ContactAddress>()
                .Map(t => t.Phone, f => f.Telephone)
                .Map(t => t.Address, f => (f.Country == "CHN" || f.Country == "HKG" || f.Country == "TWN") ? (f.CountryN + " " + f.State + " " + f.City + " " + f.Address) : (f.Address + " " + f.City + " " + f.State + " " + f.CountryN));

            // Each order line carries its own id, quantity and unit price into the item.
            mapper.CreateMap<SalesOrderLine, MallOrderParameterItem>()
                .Map(t => t.Id, f => f.OrderLineID)
                .Map(t => t.Quantity, f => f.Qty)
                .Map(t => t.Price, f => f.UnitPrice);

            // Index is PartNo passed through SubStr(1). CreateTime is read from DateTime.Now each
            // time an object is mapped, not once when the map is registered.
            mapper.CreateMap<PopularSearchIDto, PopularSearches>()
                .Map(t => t.Index, f => f.PartNo.SubStr(1))
                .Map(t => t.CreateTime, f => DateTime.Now);


            #region  计算属性价格

            // Stock and price filter rows take the same fields from a ProductIndexModel, with
            // CreateTime set at mapping time.
            mapper.CreateMap<ProductIndexModel, StockFilter>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo)
                .Map(t => t.LinkUrl, f => f.Url)
                .Map(t => t.CreateTime, f => DateTime.Now);

            mapper.CreateMap<ProductIndexModel, PriceFilter>()
                .Map(t => t.ProductID, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo)
                .Map(t => t.LinkUrl, f => f.Url)
                .Map(t => t.CreateTime, f => DateTime.Now);

            // Neither of these two maps renames any member.
            mapper.CreateMap<BELRIVEL.Entity.Model.DataSyncLog, BELRIVEL.Entity.Dtos.DataSyncLogDto>();
            mapper.CreateMap<SiteMap, BELRIVEL.Entity.Dtos.OutputDtos.SiteMapDto>();

            // 查询属性响应 -> 筛选特性项DTO
            mapper.CreateMap<AttributesResp, Valrelio.Entity.Dtos.OutputDtos.FilterAttributeNameListItemDto>()
                .Map(t => t.AttributeName, f => f.Name)
                .Map(t => t.Count, f => f.Number);

            // 属性值模型 -> 筛选特性值项DTO
            mapper.CreateMap<AttributesValuesModel, Valrelio.Entity.Dtos.OutputDtos.AttributeValueListItemDto>()
                .Map(t => t.AttributeValue, f => f.Value)
                .Map(t => t.Count, f => f.Number);

            #endregion

            // 替代推荐映射
            mapper.CreateMap<MasterProductsModel, Valrelio.Entity.Response.AlternativeOriginalProduct>()
                .Map(t => t.ProductId, f => f.PID)
                .Map(t => t.PartNo, f => f.MFGPartNo)
                .Map(t => t.Mfg, f => f.MFG);

            // 请求参数映射
            mapper.CreateMap<Valrelio.Entity.Request.GetAlternativeProductsRequest, AlternativeProductsParam>()
                .Map(t => t.PID, f => f.ProductId)
                .Map(t => t.Alternative_MFG, f => f.AlternativeManufacturer)
                .Map(t => t.MFGTerritory, f => f.ManufacturerArea)
                .Map(t => t.PageIndex, f => f.Page)
                .Map(t => t.PageSize, f => f.Size);

            // 替代产品列表映射
            mapper.CreateMap<AlternativeProduct, Valrelio.Entity.Response.AlternativeProductResponse>()
                .Map(t => t.ProductId, f => f.Alternative_PID)
                .Map(t => t.PartNo, f => f.Alternative_MFGPartNo)
                .Map(t => t.Manufacturer, f => f.Alternative_MFG)
                .Map(t => t.ManufacturerArea, f => f.MFGTerritory);


            // 对比请求映射
            mapper.CreateMap<Valrelio.Entity.Request.CompareAlternativeProductRequest, AlternativeComparisonParam>()
                .Map(t => t.AlternativeComparisonProducts, f => f.ProductParams);

            // ProductId, PartNo and Manufacturer pair with PID, MFGPartNo and MFG. These are the
            // item fields the comparison request map above carries in
            // AlternativeComparisonProducts.
            mapper.CreateMap<Valrelio.Entity.Request.AlternativeProductParam, AlternativeComparisonProductParam>()
                .Map(t => t.PID, f => f.ProductId)
                .Map(t => t.MFGPartNo, f => f.PartNo)
                .Map(t => t.MFG, f => f.Manufacturer);

            // 产品属性映射

            mapper.CreateMap<AttributesModel, AttributeOutputDto>();


            // 对比结果映射
            mapper.CreateMap<AlternativeComparisons, Valrelio.Entity.Response.CompareAlternativeProduct>()
                .Map(t => t.ProductId, f => f.PID)
                .Map(t => t.Manufacturer, f => f.MFG)
                .Map(t => t.ManufacturerArea, f => f.MFGTerritory)
                .Map(t => t.ManufacturerId, f => f.MFGID)
                .Map(t => t.CategoryName, f => f.Category)
                .Map(t => t.ParentCategoryId, f => f.ParentID)
                .Map(t => t.ParentCategoryName, f => f.ParentCategory)
                .Map(t => t.Attributes, f => f.AttributeDetails);
        }

        /// <summary>
        /// MOS and TWC give their enum names, Ins gives "INS" in upper case, and any other number
        /// falls to the default and gives "VALRELIO". Every branch overwrites the initial empty
        /// string.
        /// </summary>
        public string TranSite(int regSite)
        {
            string site = string.Empty;
            switch (regSite)
            {
                case (int)RegistrationFromSite.MOS:
                    site = nameof(RegistrationFromSite.MOS);
                    break;
                case (int)RegistrationFromSite.TWC:
                    site = nameof(RegistrationFromSite.TWC);
                    break;
                case (int)RegistrationFromSite.Ins:
                    site = "INS";
                    break;
                default:
                    site = nameof(RegistrationFromSite.VALRELIO);
                    break;
            }
            return site;
        }
    }

}
