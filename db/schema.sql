-- Tables of the shop's entities (Valrelio.Entity), in PostgreSQL. Applied by scripts/db.sh to a new database.
create table "AbstractPrice" (
	"ProductID" integer not null,
	"MallQty" integer,
	"MOQ" integer,
	"SPQ" integer,
	"EnabledMOQ" boolean not null default false,
	"EnabledSPQ" boolean not null default false,
	"Currency" text,
	"Qty1" integer,
	"Qty2" integer,
	"Qty3" integer,
	"Qty4" integer,
	"Qty5" integer,
	"Qty6" integer,
	"Qty7" integer,
	"Qty8" integer,
	"Price1" numeric(20,6),
	"Price2" numeric(20,6),
	"Price3" numeric(20,6),
	"Price4" numeric(20,6),
	"Price5" numeric(20,6),
	"Price6" numeric(20,6),
	"Price7" numeric(20,6),
	"Price8" numeric(20,6),
	primary key ("ProductID")
);
create table "Address" (
	"AddressID" uuid not null,
	"AddressType" integer,
	"CompanyName" text,
	"Contact" text,
	"Country" text,
	"State" text,
	"City" text,
	"Address" text,
	"PostalCode" text,
	"Telephone" text,
	"Email" text,
	"IsDefShipAddr" boolean,
	"IsDefBillAddr" boolean,
	"CreatorID" uuid,
	"CreateAccount" text,
	"CreateTime" timestamp,
	"VATNo" text,
	primary key ("AddressID")
);
create table "AdminPosition" (
	"AdminUserId" uuid not null,
	"Position" text,
	primary key ("AdminUserId")
);
create table "AdminUser" (
	"DeptID" uuid,
	"FunctionType" integer,
	"MailPassword" text,
	"CusCount" integer,
	"UserID" uuid not null,
	"UserName" text,
	"NickName" text,
	"PasswordHash" text,
	"Email" text,
	"Telephone" text,
	"Fax" text,
	"Skype" text,
	"UserType" integer,
	"CompanyID" uuid,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	"IpAddress" text,
	"LastLogInTime" timestamp,
	"Status" integer,
	primary key ("UserID")
);
create table "Advert" (
	"AdvertID" uuid not null,
	"SerialNo" integer not null default 0,
	"AdvertName" text,
	"AdvertCode" text,
	"AdvertType" text,
	"Desc" text,
	"Width" integer,
	"Height" integer,
	"IsEnabled" boolean,
	"CreateTime" timestamp,
	"HasMap" boolean not null default false,
	primary key ("AdvertID")
);
create table "AdvertMap" (
	"MapID" uuid not null,
	"AdvertID" uuid,
	"SerialNo" integer,
	"Language" text,
	"PicUrl" text,
	"LinkUrl" text,
	"Title" text,
	"SubTitle" text,
	"Description" text,
	"NoFollow" boolean,
	"IsEnabled" boolean,
	"PhonePicUrl" text,
	"TabletPicUrl" text,
	"PicUrl2K" text,
	"PicUrl4K" text,
	"PicUrl8K" text,
	"ThemeMode" integer not null default 0,
	primary key ("MapID")
);
create table "AdvertiseReferrerRecordDto" (
	"Id" uuid not null,
	"SourceId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"SourceNo" text,
	"Type" integer not null default 0,
	"PartNo" text,
	"LandingPage" text,
	"Remark" text,
	"UtmSource" text,
	"UtmMedium" text,
	"CampaignId" text,
	"AdGroupId" text,
	"Keyword" text,
	"SourceTime" timestamp,
	"ReferrerRecordCreateTime" timestamp,
	primary key ("Id")
);
create table "AfterSaleConfig" (
	"Id" uuid not null,
	"Type" integer not null default 0,
	"State" integer not null default 0,
	primary key ("Id")
);
create table "AfterSales" (
	"Id" uuid not null,
	"No" text,
	"State" integer not null default 0,
	"RefundState" integer not null default 0,
	"InboundState" integer not null default 0,
	"Type" integer not null default 0,
	"OrderId" uuid,
	"OrderNo" text,
	"Remark" text,
	"Responsibility" text,
	"CompanyName" text,
	"CompanyCategory" text,
	"CustomerLevel" text,
	"CompanyId" uuid,
	"Currency" text,
	"ExchangeRate" numeric(20,6) not null default 0,
	"Freight" numeric(20,6) not null default 0,
	"TestingFee" numeric(20,6) not null default 0,
	"Amount" numeric(20,6) not null default 0,
	"HandlingFee" numeric(20,6) not null default 0,
	"TotalAmount" numeric(20,6) not null default 0,
	"TotalCount" integer not null default 0,
	"SalesId" uuid,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"DeductionAmount" numeric(20,6) not null default 0,
	"RefundReasonId" integer,
	"AsNo" text,
	"SalesOrderID" uuid,
	"SalesOrderNo" text,
	"CustomerID" uuid,
	"SalerID" uuid,
	"SourceChannel" integer not null default 0,
	"Status" integer not null default 0,
	"SaleAbnormalType" integer not null default 0,
	"StockDisposition" integer not null default 0,
	"AppealReason" text,
	"WarehouseID" uuid,
	"WarehouseName" text,
	"CreatorID" uuid,
	"RefundAmount" numeric(20,6) not null default 0,
	"ChargebackAmount" numeric(20,6) not null default 0,
	"TotalProductAmount" numeric(20,6) not null default 0,
	"TotalTaxAmount" numeric(20,6) not null default 0,
	"TotalFreightAmount" numeric(20,6) not null default 0,
	"ReturnApprovers" text,
	"ReturnCarbonCopyUsers" text,
	primary key ("Id")
);
create table "AfterSalesBom" (
	"Id" uuid not null,
	"AfterSalesId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"OrderId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"BomId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Packing" text,
	"Qty" integer not null default 0,
	"UnitPrice" numeric(20,6) not null default 0,
	"Amount" numeric(20,6) not null default 0,
	"Quality" text,
	"SilkScreen" text,
	"Origin" text,
	"SupplierName" text,
	"ReturnQty" integer not null default 0,
	"ReturnAmount" numeric(20,6) not null default 0,
	primary key ("Id")
);
create table "AfterSalesDetail" (
	"Id" uuid not null,
	"AfterSalesId" uuid,
	"AfterSalesBomId" uuid,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Packing" text,
	"Quality" text,
	"SilkScreen" text,
	"Origin" text,
	"SupplierName" text,
	"InboundId" uuid,
	"InboundNo" text,
	"OutboundId" uuid,
	"OutboundNo" text,
	"OutboundBomId" uuid,
	"OrderId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"BomId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"Qty" integer not null default 0,
	"OutboundQty" integer not null default 0,
	"ReturnQty" integer not null default 0,
	"ReturnedQty" integer not null default 0,
	"UnitPrice" numeric(20,6) not null default 0,
	"SalesId" uuid,
	"BuyerId" uuid,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "Article" (
	"ArticleID" uuid not null,
	"ArticleNo" text,
	"ArticleTitle" text,
	"CustomName" text,
	"SerialNo" integer,
	"ArticleType" text,
	"SubType" text,
	"PublishTime" timestamp,
	"CreateTime" timestamp,
	"Language" text,
	"Content" text,
	"Auther" text,
	"CoverUrl" text,
	"VideoUrl" text,
	"Tag" text,
	"Abstract" text,
	"Source" text,
	"Views" integer,
	"Like" integer,
	"IsEnabled" boolean,
	"RedirectUrl" text,
	"IsTop" boolean,
	"CategoryID" integer,
	"ProductID" integer,
	"PartNo" text,
	"MFG" text,
	"VideoTitle" text,
	"VideoDesc" text,
	"VideoPicUrl" text,
	"VideoDuration" text,
	"VideoDate" timestamp,
	"AuthorID" uuid,
	"ScriptJson" text,
	"IsHandPick" integer not null default 0,
	primary key ("ArticleID")
);
create table "ArticleAuthor" (
	"AuthorID" uuid not null,
	"Name" text,
	"FullName" text,
	"Email" text,
	"Description" text,
	"PicUrl" text,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	"SameAs" text,
	"ArticelCount" integer not null default 0,
	"ArticelLikeCount" integer,
	primary key ("AuthorID")
);
create table "ArticleComments" (
	"ArticleCommentsID" integer generated by default as identity not null,
	"ArticleID" uuid,
	"ArticleTitle" text,
	"UserName" text,
	"Email" text,
	"Content" text,
	"ParentCommentsId" integer,
	"CreateTime" timestamp,
	"IsVisible" boolean,
	primary key ("ArticleCommentsID")
);
create table "ArticleFAQ" (
	"ID" integer generated by default as identity not null,
	"ArticleID" uuid,
	"Question" text,
	"Answer" text,
	primary key ("ID")
);
create table "ArticleProduct" (
	"ID" integer generated by default as identity not null,
	"ArticleNo" text,
	"ProductID" integer,
	"CreateTime" timestamp,
	"PartNo" text,
	"MFG" text,
	primary key ("ID")
);
create table "ArticleTag" (
	"ID" integer generated by default as identity not null,
	"ArticleNo" text,
	"Tag" text,
	primary key ("ID")
);
create table "ArticleXmlFile" (
	"ID" integer generated by default as identity not null,
	"FileName" text,
	"Path" text,
	"CreateAt" timestamp not null default now(),
	primary key ("ID")
);
create table "Audit" (
	"Id" uuid not null,
	"Name" text,
	"Type" integer not null default 0,
	"SourceId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"Source" text,
	"State" integer not null default 0,
	"ExecutorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CreatorName" text,
	"RoleId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"NextId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"PassExecute" text,
	"AntiPassExecute" text,
	"RejectExecute" text,
	"AntiRejectExecute" text,
	"Remark" text,
	"AuditorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"AuditorName" text,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	"IsPresentedAgain" integer not null default 0,
	"SubmitTime" timestamp not null default now(),
	"ApproverIDs" text,
	"CreatorRoleId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CreatorRoleName" text,
	"Creator" text,
	"CreatorIds" text,
	"ExpectedCompletionTime" timestamp not null default now(),
	"SubmitterID" uuid,
	"ProcessSheetId" uuid,
	primary key ("Id")
);
create table "AuditLog" (
	"Id" uuid not null,
	"AuditId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"UserId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"UserName" text,
	"ProcessResult" text,
	"Remark" text,
	"CreateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "BadRequestInfo" (
	"ID" integer generated by default as identity not null,
	"RequestType" integer not null default 0,
	"Email" text,
	"RequestUrl" text,
	"RequestParams" text,
	"IP" text,
	"Country" text,
	"Company" text,
	"Contact" text,
	"CreateTime" timestamp not null default now(),
	primary key ("ID")
);
create table "BankAccount" (
	"ID" uuid not null,
	"AccountName" text,
	"BankName" text,
	"AccountNum" text,
	"Channel" text,
	primary key ("ID")
);
create table "BaseUser" (
	"UserID" uuid not null,
	"UserName" text,
	"NickName" text,
	"PasswordHash" text,
	"Email" text,
	"Telephone" text,
	"Fax" text,
	"Skype" text,
	"UserType" integer,
	"CompanyID" uuid,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	"IpAddress" text,
	"LastLogInTime" timestamp,
	"Status" integer,
	primary key ("UserID")
);
create table "BingSubmission" (
	"ID" integer generated by default as identity not null,
	"Url" text,
	"State" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("ID")
);
create table "BlackIP" (
	"IP" text
);
create table "BlackIps" (
	"IP" text
);
create table "BlackSession" (
	"ID" uuid not null,
	"Session" text,
	"CreateTime" timestamp,
	primary key ("ID")
);
create table "BomDetail" (
	"BDID" uuid not null,
	"BMID" uuid,
	"SerialNo" integer,
	"ProductID" integer,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Description" text,
	"InquireQty" integer,
	"TargetPrice" numeric(20,6),
	"IsUrgent" boolean,
	"CreateTime" timestamp,
	"CreatorID" uuid,
	"QuoterID" uuid,
	"QuoteTime" timestamp,
	"QuoteMFG" text,
	"QuotePartNo" text,
	"QuoteDateCode" text,
	"QuotePackage" text,
	"SendMode" integer,
	"NotifyStatus" text,
	"InquireStatus" text,
	"QuoteStatus" text,
	"PQuoteTime" timestamp,
	"PQuoteCNYPrice" numeric(20,6),
	"PQuoteUSDPrice" numeric(20,6),
	"QuoteQty" integer,
	"QuotePrice" numeric(20,6),
	"PRemark" text,
	"PQuotePrice" numeric(20,6),
	"TradingStatus" text,
	"BAID" uuid,
	"Status" integer not null default 0,
	"LeadTime" text,
	"NoStock" boolean,
	"IsDelete" integer not null default 0,
	"BomNo" text,
	"No" text,
	"Manufacturer" text,
	"QuoteQuantity" integer,
	"SuggestPrices" numeric(20,6),
	"Country" text,
	"Currency" text,
	"CreateName" text,
	"CancelReasonId" integer,
	primary key ("BDID")
);
create table "BomMaster" (
	"BMID" uuid not null,
	"BomNo" text,
	"BomDate" timestamp,
	"CompanyID" uuid,
	"CompanyName" text,
	"Contact" text,
	"Email" text,
	"Telephone" text,
	"Fax" text,
	"Remark" text,
	"Currency" text,
	"CreateTime" timestamp,
	"CreatorID" uuid,
	"SalerID" uuid,
	"NoticeCount" integer,
	"DetailCount" integer,
	"QuoteCount" integer,
	"InquireCount" integer,
	"NoStockCount" integer,
	"FileUrl" text,
	"Country" text,
	"State" text,
	"City" text,
	"Address" text,
	"QuoteStatus" text,
	"InquireStatus" text,
	"ErpID" integer,
	"RegSite" integer,
	"Status" integer,
	"OCompanyID" uuid,
	"OCompanyName" text,
	"DeliveryAttachUrl" text,
	"OrderSource" integer not null default 0,
	"IsTransfer" boolean not null default false,
	"FollowState" integer not null default 0,
	"SourceBomNo" text,
	"CancelReasonId" integer,
	primary key ("BMID")
);
create table "Category" (
	"ID" integer generated by default as identity not null,
	"CategoryName" text,
	"Define" text,
	"RelatedImgUrl" text,
	"Tag" text,
	"CreateBy" text,
	"CreateAt" timestamp not null default now(),
	"UpdateBy" text,
	"UpdateAt" timestamp not null default now(),
	"OverView" text,
	"VideoUrl" text,
	"ArticleIDs" text,
	primary key ("ID")
);
create table "CategoryAttribute" (
	"ID" integer generated by default as identity not null,
	"ParentID" integer not null default 0,
	"ParentName" text,
	"CategoryID" integer not null default 0,
	"CategoryName" text,
	"AttributeName" text,
	primary key ("ID")
);
create table "CategoryAttributeData" (
	"CategoryID" integer not null,
	"CustomName" text,
	"ParentCustomName" text,
	"AttributeData" text,
	"State" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	primary key ("CategoryID")
);
create table "CategoryDes" (
	"CategoryID" integer not null,
	"Description" text,
	primary key ("CategoryID")
);
create table "CategoryFAQ" (
	"ID" integer generated by default as identity not null,
	"CategoryID" integer not null default 0,
	"SortNo" integer not null default 0,
	"Question" text,
	"Answer" text,
	"CreateBy" text,
	"CreateAt" timestamp not null default now(),
	"UpdateBy" text,
	"UpdateAt" timestamp not null default now(),
	primary key ("ID")
);
create table "CategoryPopularProduct" (
	"ID" integer generated by default as identity not null,
	"CategoryID" integer not null default 0,
	"ProductID" integer,
	"MFG" text,
	"PartNo" text,
	"Description" text,
	"DistributorUrl" text,
	"CreateBy" text,
	"CreateAt" timestamp not null default now(),
	"UpdateBy" text,
	"UpdateAt" timestamp not null default now(),
	primary key ("ID")
);
create table "CategoryProperty" (
	"CategoryID" integer not null default 0,
	"Property1" text,
	"Property2" text,
	"Property3" text,
	"Property4" text,
	"Property5" text
);
create table "CategoryRelated" (
	"ID" integer generated by default as identity not null,
	"CategoryID" integer not null default 0,
	"Related" text,
	"CreateBy" text,
	"CreateAt" timestamp not null default now(),
	"UpdateBy" text,
	"UpdateAt" timestamp not null default now(),
	primary key ("ID")
);
create table "CategoryRelation" (
	"NewID" integer,
	"OldID" uuid,
	"ParentID" uuid,
	"PStandName" text,
	"StandName" text,
	"PCustomName" text,
	"CustomName" text,
	"CategoryName" text
);
create table "ChatHubLoginLog" (
	"ID" integer generated by default as identity not null,
	"UserID" text,
	"UserName" text,
	"Token" text,
	"State" integer not null default 0,
	"IP" text,
	"ConnectionID" text,
	"CreateTime" timestamp not null default now(),
	primary key ("ID")
);
create table "ChatHubMsgLog" (
	"ID" integer generated by default as identity not null,
	"SendFrom" text,
	"SendTo" text,
	"SendCount" integer not null default 0,
	"MsgType" integer not null default 0,
	"State" integer not null default 0,
	"OrderNo" text,
	"OrderItems" text,
	"Title" text,
	"Content" text,
	"CreateTime" timestamp not null default now(),
	primary key ("ID")
);
create table "ClientSideErrorLog" (
	"Id" integer generated by default as identity not null,
	"CreateTime" timestamp not null default now(),
	"Message" text,
	"Logger" text,
	"Exception" text,
	"Argument" text,
	"RequestUrl" text,
	"Level" text,
	primary key ("Id")
);
create table "Comment" (
	"CommentID" uuid not null,
	"ProductID" integer,
	"PartNo" text,
	"Reviewer" text,
	"Score" integer not null default 0,
	"Content" text,
	"IsPublished" boolean,
	"CreateTime" timestamp,
	primary key ("CommentID")
);
create table "CommentRes" (
	"ID" uuid not null,
	"CommentID" uuid,
	"ProductID" integer,
	"PicUrl" text,
	primary key ("ID")
);
create table "Company" (
	"CompanyID" uuid not null,
	"CompanyCode" text,
	"CompanyName" text,
	"CompanyType" integer,
	"SalerID" uuid,
	"Country" text,
	"State" text,
	"City" text,
	"Address" text,
	"WebSite" text,
	"Email" text,
	"Contact" text,
	"Telephone" text,
	"PostalCode" text,
	"CompanyCategory" text,
	"CompanyLevel" text,
	"ClearingForm" text,
	"Remark" text,
	"IsBlack" boolean,
	"IsReg" boolean,
	"Status" integer not null default 0,
	"CreateTime" timestamp,
	"RegIP" text,
	"RegLocation" text,
	"IsDeleted" boolean,
	"ErpID" integer,
	"ParentID" uuid,
	"IsPotential" boolean not null default false,
	"IsCredit" boolean not null default false,
	"BannerIds" text,
	"FirstOrderTime" timestamp,
	"LastOrderTime" timestamp,
	"FirstCompletOrderTime" timestamp,
	"TransferTime" timestamp,
	"LastSalerId" uuid,
	"IsManual" boolean not null default false,
	"IsSyncToErp" boolean not null default false,
	primary key ("CompanyID")
);
create table "CompanyAddress" (
	"ID" uuid not null,
	"AddressType" integer not null default 0,
	"CompanyID" uuid,
	"CompanyName" text,
	"Contact" text,
	"Country" text,
	"State" text,
	"City" text,
	"Address" text,
	"PostalCode" text,
	"Telephone" text,
	"Email" text,
	"VATNo" text,
	primary key ("ID")
);
create table "CompanyBlack" (
	"CompanyName" text
);
create table "CompanyContactTag" (
	"Id" integer generated by default as identity not null,
	"Tag" text,
	"State" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"UpdaterId" uuid not null default '00000000-0000-0000-0000-000000000000',
	primary key ("Id")
);
create table "CompanyContactTagRel" (
	"Id" uuid not null,
	"CompanyId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CompanyContactId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"TagId" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"UpdaterId" uuid not null default '00000000-0000-0000-0000-000000000000',
	primary key ("Id")
);
create table "CompanyExpressAccount" (
	"Id" uuid not null,
	"CompanyId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"ExpressCompany" text,
	"ExpressAccount" text,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "CompanyLable" (
	"ID" integer generated by default as identity not null,
	"FullName" text,
	"Abbr" text,
	"State" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	primary key ("ID")
);
create table "CompanyRelation" (
	"CompanyID_A" uuid,
	"CompanyID_B" uuid,
	"IsDeleted" boolean
);
create table "CompanyTag" (
	"Id" integer generated by default as identity not null,
	"Tag" text,
	"State" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"UpdaterId" uuid not null default '00000000-0000-0000-0000-000000000000',
	primary key ("Id")
);
create table "CompanyTagRel" (
	"Id" uuid not null,
	"CompanyId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"TagId" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"UpdaterId" uuid not null default '00000000-0000-0000-0000-000000000000',
	primary key ("Id")
);
create table "Config" (
	"ConfigID" uuid not null,
	"SerialNo" integer not null default 0,
	"ConfigCode" text,
	"ConfigName" text,
	"Desc" text,
	"DataType" integer,
	"CreateTime" timestamp,
	primary key ("ConfigID")
);
create table "ConfigMap" (
	"MapID" uuid not null,
	"ConfigID" uuid,
	"Language" text,
	"ConfigValue" text,
	primary key ("MapID")
);
create table "Contact" (
	"ContactID" uuid not null,
	"ContactName" text,
	"CompanyID" uuid,
	"SalerID" uuid,
	"Email" text,
	"Telephone" text,
	"Fax" text,
	"QQ" text,
	"Skype" text,
	"Position" text,
	"CreateTime" timestamp,
	"PContactID" uuid,
	"IsMerged" boolean,
	"Remark" text,
	primary key ("ContactID")
);
create table "Coupon" (
	"CouponID" uuid not null,
	"CouponCode" text,
	"CouponName" text,
	"CouponType" integer,
	"PicUrl" text,
	"FaceAmount" numeric(20,6),
	"MinimumCharge" numeric(20,6),
	"Discount" numeric(20,6),
	"CreateTime" timestamp,
	"EffectiveTime" timestamp,
	"ExpirationTime" timestamp,
	"Description" text,
	"IsEnabled" boolean,
	primary key ("CouponID")
);
create table "CouponLink" (
	"ID" integer generated by default as identity not null,
	"UserID" uuid,
	"CouponID" uuid,
	"CreateTime" timestamp,
	"UserName" text,
	primary key ("ID")
);
create table "CouponRecord" (
	"RecordID" uuid not null,
	"CouponCode" text,
	"UserID" uuid,
	"UsedTime" timestamp,
	primary key ("RecordID")
);
create table "CrawlerList" (
	"ID" uuid not null,
	"Type" integer,
	"IP" text,
	"UserAgent" text,
	"CreateTime" timestamp,
	"Remark" text,
	primary key ("ID")
);
create table "CustomCategory" (
	"CategoryID" integer not null,
	"CategoryName" text,
	"StandCategory" text,
	"IconPath" text,
	"PicUrl" text,
	"Description" text,
	"InNavigation" boolean,
	"InPopular" boolean,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	"LinkUrl" text,
	primary key ("CategoryID")
);
create table "CustomManufacturer" (
	"MfgID" integer not null,
	"SerialNo" integer,
	"MfgName" text,
	"InNavigation" boolean,
	"InFeatured" boolean,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	primary key ("MfgID")
);
create table "CustomPrice" (
	"PartNo" text,
	"MFG" text,
	"PriceModel" integer,
	"BaseQty" integer,
	"BasePrice" numeric(20,6),
	"EnabledPrice" boolean not null default false,
	"EnabledQty" boolean not null default false,
	"MarkNoStock" boolean,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	"LeadTime" text,
	"EnabledLeadTimeQty" boolean not null default false,
	"LeadTimeQty" integer not null default 0,
	"ProductID" integer not null,
	"MallQty" integer,
	"MOQ" integer,
	"SPQ" integer,
	"EnabledMOQ" boolean not null default false,
	"EnabledSPQ" boolean not null default false,
	"Currency" text,
	"Qty1" integer,
	"Qty2" integer,
	"Qty3" integer,
	"Qty4" integer,
	"Qty5" integer,
	"Qty6" integer,
	"Qty7" integer,
	"Qty8" integer,
	"Price1" numeric(20,6),
	"Price2" numeric(20,6),
	"Price3" numeric(20,6),
	"Price4" numeric(20,6),
	"Price5" numeric(20,6),
	"Price6" numeric(20,6),
	"Price7" numeric(20,6),
	"Price8" numeric(20,6),
	primary key ("ProductID")
);
create table "CustomProduct" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	"PicUrl" text,
	"IsFeatured" boolean,
	"IsHot" boolean,
	"Heat" integer,
	"IsNew" boolean,
	"CategoryID" integer not null default 0,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	"CategoryName" text,
	"MallQty" integer,
	"Currency" text,
	primary key ("ProductID")
);
create table "CustomerProperty" (
	"CompanyId" integer generated by default as identity not null,
	"Category" integer not null default 0,
	"CategoryDesc" text,
	"CustomerPropId" text,
	"CustomerPropCode" text,
	"CustomerPropTitle" text,
	"LevelId" integer not null default 0,
	"LevelTitle" text,
	"IsCredit" integer not null default 0,
	"CreditDetail" text,
	primary key ("CompanyId")
);
create table "DailyInquirie" (
	"Date" timestamp not null default now(),
	"TotalInquiry" integer not null default 0,
	"OctoPartInquiryNum" integer not null default 0,
	"SeoInquiryNum" integer not null default 0,
	"SeoInquiryReportNum" integer not null default 0,
	"SeoInquiryReporPer" numeric(20,6) not null default 0,
	"PaidInquiryNum" integer not null default 0,
	"PaidInquiryReportNum" integer not null default 0,
	"PaidInquiryReportPer" numeric(20,6) not null default 0,
	"PaidInquiryReporPer" numeric(20,6) not null default 0,
	"QuotesNum" integer not null default 0,
	"NotInStockNum" integer not null default 0,
	"SeoNotInStockPer" numeric(20,6) not null default 0,
	"PaidNotInStockNum" integer not null default 0,
	"PaidNotInStockPer" numeric(20,6) not null default 0
);
create table "DailyNoStockProduct" (
	"Id" integer generated by default as identity not null,
	"Manufacturer" text,
	"PartNo" text,
	"ProductId" integer not null default 0,
	"State" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "DataAuthorize" (
	"AuthorizeID" uuid not null,
	"UserID" uuid,
	"ViewID" uuid,
	"CreateTime" timestamp,
	primary key ("AuthorizeID")
);
create table "DataSyncLog" (
	"ID" integer generated by default as identity not null,
	"DataType" integer not null default 0,
	"State" integer,
	"CountNum" integer not null default 0,
	"MethodName" text,
	"Params" text,
	"ResultMsg" text,
	"UpdateTime" timestamp,
	"CreateTime" timestamp,
	primary key ("ID")
);
create table "Dept" (
	"DeptID" uuid not null,
	"DeptName" text,
	"ParentID" uuid,
	"FunctionType" integer,
	"LeaderID" uuid,
	"Desc" text,
	"CreateTime" timestamp not null default now(),
	primary key ("DeptID")
);
create table "Dict" (
	"DictID" uuid not null,
	"DictCode" text,
	"DictName" text,
	"Remark" text,
	"CreateTime" timestamp,
	primary key ("DictID")
);
create table "DictLine" (
	"DictLineID" uuid not null,
	"DictID" uuid,
	"DictCode" text,
	"SerialNo" integer,
	"DictValue" text,
	"DictText" text,
	"DictTextEn" text,
	"DictTableName" text,
	primary key ("DictLineID")
);
create table "DisplayStoreCustomPrice" (
	"Id" uuid not null,
	"DetailId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"State" integer not null default 0,
	"PartNo" text,
	"MFG" text,
	"BaseQTY" integer not null default 0,
	"BasePrice" numeric(20,6) not null default 0,
	"CurrencyName" text,
	"OrderNo" text,
	"OrderId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "E3DClickRecord" (
	"Id" integer generated by default as identity not null,
	"Has3DModel" boolean not null default false,
	"IP" text,
	"URL" text,
	"CreateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "ErrorLog" (
	"Id" integer generated by default as identity not null,
	"CreateTime" timestamp not null default now(),
	"Level" text,
	"Logger" text,
	"Message" text,
	"Exception" text,
	"MachineName" text,
	"RequestIP" text,
	"RequestUrl" text,
	"UserAgent" text,
	"Cookie" text,
	"UserIdentity" text,
	"SiteName" text,
	primary key ("Id")
);
create table "EventQuestionnaire" (
	"ID" integer generated by default as identity not null,
	"Source" integer not null default 0,
	"Language" integer not null default 0,
	"FullName" text,
	"Company" text,
	"PhoneNo" text,
	"Email" text,
	"Nationality" text,
	"JobTitle" text,
	"Website" text,
	"SingleChoice1" text,
	"SingleChoice1Specify" text,
	"SingleChoice2" text,
	"SingleChoice2Specify" text,
	"MultipleChoice" text,
	"MultipleChoiceSpecify" text,
	"QA1" text,
	"QA2" text,
	"CreateAt" timestamp not null default now(),
	"UpdateAt" timestamp not null default now(),
	primary key ("ID")
);
create table "EventRegistration" (
	"ID" integer generated by default as identity not null,
	"Source" integer not null default 0,
	"Level" integer,
	"FirstName" text,
	"LastName" text,
	"Company" text,
	"PhoneNo" text,
	"Email" text,
	"JobFunction" text,
	"JobTitle" text,
	"Industry" text,
	"PlanDate" text,
	"CreateAt" timestamp not null default now(),
	primary key ("ID")
);
create table "ExchangeRate" (
	"ERID" uuid not null,
	"Currency" text,
	"Rate" numeric(20,6) not null default 0,
	"LastRate" numeric(20,6) not null default 0,
	"CreateTime" timestamp,
	"ExcuteTime" timestamp,
	"Desc" text,
	primary key ("ERID")
);
create table "ExchangeRateRecord" (
	"RecordID" uuid,
	"Currency" text,
	"Rate" numeric(20,6) not null default 0,
	"CreateTime" timestamp,
	"ExcuteTime" timestamp,
	"Desc" text
);
create table "Express" (
	"Id" uuid not null,
	"SourceId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"SourceNo" text,
	"Type" integer not null default 0,
	"OrderId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"OrderNo" text,
	"ExpressNo" text,
	"ExpressCompany" text,
	"Freight" numeric(20,6) not null default 0,
	"FreightSettlement" integer not null default 0,
	"Currency" text,
	"SalesId" uuid,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"FileUrls" text,
	primary key ("Id")
);
create table "Feedback" (
	"ID" uuid not null,
	"Subject" text,
	"Email" text,
	"Content" text,
	"CreateTime" timestamp,
	"IsReply" boolean,
	"Reply" text,
	"ReplyTime" timestamp,
	"PicUrl1" text,
	"PicUrl2" text,
	"PicUrl3" text,
	primary key ("ID")
);
create table "File" (
	"FileID" uuid not null,
	"Type" integer not null default 0,
	"Url" text,
	"FileName" text,
	"CreateTime" timestamp,
	"PartNo" text,
	"MFG" text,
	"Package" text,
	"IsDefault" boolean,
	"Timestamp" integer,
	primary key ("FileID")
);
create table "FileLink" (
	"ID" uuid not null,
	"ProductID" uuid,
	"FileID" uuid,
	"Type" integer,
	"FileName" text,
	"Url" text,
	"CreatTime" timestamp,
	primary key ("ID")
);
create table "FinanceApplication" (
	"Id" uuid not null,
	"OrderID" uuid,
	"Type" integer not null default 0,
	"Apply" integer not null default 0,
	"State" integer not null default 0,
	primary key ("Id")
);
create table "FluentSchedulerLog" (
	"Id" integer generated by default as identity not null,
	"State" integer not null default 0,
	"JobId" integer not null default 0,
	"JobName" text,
	"Message" text,
	"CreateAt" timestamp not null default now(),
	primary key ("Id")
);
create table "FollowRecord" (
	"ID" integer generated by default as identity not null,
	"SourceBillID" uuid,
	"Type" integer,
	"FollowState" integer not null default 0,
	"Remark" text,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	"FileUrls" text,
	primary key ("ID")
);
create table "FreightPricing" (
	"Code" text not null,
	"DHL" numeric(20,6),
	"Fedex" numeric(20,6),
	"UPS" numeric(20,6),
	"TNT" numeric(20,6),
	"SF-Express" numeric(20,6),
	"TwoCode" text,
	"NameCN" text,
	"NameEN" text,
	primary key ("Code")
);
create table "FreightRelation" (
	"RelationID" uuid not null,
	"TemplateID" integer,
	"RegionID" integer not null default 0,
	"RegionName" text,
	"Desc" text,
	primary key ("RelationID")
);
create table "FreightTemplate" (
	"TemplateID" integer generated by default as identity not null,
	"TemplateName" text,
	"Express" text,
	"BaseFee" numeric(20,6),
	"AddedFee" numeric(20,6),
	"Desc" text,
	primary key ("TemplateID")
);
create table "GoogleIndexApiUrl" (
	"ID" integer generated by default as identity not null,
	"Url" text,
	"CreatorID" uuid,
	"CreateTime" timestamp,
	"IsCommited" boolean not null default false,
	primary key ("ID")
);
create table "IPAnalyzeResult" (
	"ID" integer generated by default as identity not null,
	"IP" text,
	"UserAgent" text,
	"Country" text,
	"State" integer not null default 0,
	"CreateAt" timestamp not null default now(),
	primary key ("ID")
);
create table "IPRequestRecord" (
	"ID" integer generated by default as identity not null,
	"IP" text,
	"UserAgent" text,
	"RequestUrl" text,
	"RequestParams" text,
	"State" integer not null default 0,
	"Port" integer not null default 0,
	"RequestTimes" integer not null default 0,
	"CreateAt" timestamp not null default now(),
	primary key ("ID")
);
create table "IPUALib" (
	"ID" uuid not null,
	"IpAddress" text,
	"UserAgent" text,
	primary key ("ID")
);
create table "ImportantAttribute" (
	"Id" integer generated by default as identity not null,
	"AttributeName" text,
	primary key ("Id")
);
create table "InquiryReport" (
	"Id" integer generated by default as identity not null,
	"MonthDate" text,
	"TimeDate" timestamp not null default now(),
	"IsFirst" text,
	"Source" text,
	"IsNullify" text,
	"NullifyReason" text,
	"Channel" text,
	"CustomerLevel" text,
	"CheckState" text,
	"SaleState" text,
	"State" integer not null default 0,
	"ProcureManagerId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"ProcureManagerName" text,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "LangNode" (
	"NodeID" uuid not null,
	"SerialNo" integer,
	"NodeName" text,
	"NodeTitle" text,
	"IsSystem" boolean,
	"NodeDesc" text,
	"CreateTime" timestamp,
	primary key ("NodeID")
);
create table "LangTag" (
	"TagID" uuid not null,
	"NodeID" uuid,
	"SerialNo" integer,
	"Language" text,
	"TagKey" text,
	"TagValue" text,
	primary key ("TagID")
);
create table "Log_Search" (
	"LogId" integer generated by default as identity not null,
	"GCompanyID" uuid,
	"SourceType" integer,
	"Keyword" text,
	"ProductGuid" uuid,
	"Brand" text,
	"ProductType" text,
	"Url" text,
	"IPAddress" text,
	"UserAgent" text,
	"Country" text,
	"CreateAccount" text,
	"CreateTime" timestamp,
	primary key ("LogId")
);
create table "Mailbox" (
	"ID" uuid not null,
	"Email" text,
	"Password" text,
	"Server" text,
	"Port" integer not null default 0,
	"IsSSL" boolean not null default false,
	"Type" integer not null default 0,
	primary key ("ID")
);
create table "Manufacturer" (
	"Id" integer not null,
	"Name" text,
	"ImagePath" text,
	"WebSiteLink" text,
	"ProductCount" integer not null default 0,
	"CustomName" text,
	"AliasName" text,
	"StandardName" text,
	"IsInStock" integer not null default 0,
	"IsHide" integer not null default 0,
	primary key ("Id")
);
create table "ManufacturerRelation" (
	"NewID" integer not null default 0,
	"OldID" integer not null default 0,
	"StandName" text,
	"CustomName" text,
	"MfgName" text
);
create table "Menu" (
	"MenuID" uuid not null,
	"MenuCode" text,
	"Name" text,
	"Title" text,
	"IconClass" text,
	"ParentCode" text,
	"Level" integer,
	"Url" text,
	"RefUrl" text,
	primary key ("MenuID")
);
create table "MenuAction" (
	"ActionID" uuid not null,
	"ActionName" text,
	"MenuID" uuid,
	"MenuCode" text,
	"RouteID" uuid,
	"RouteCode" text,
	"CreateTime" timestamp,
	primary key ("ActionID")
);
create table "MenuSub" (
	"SubID" uuid not null,
	"MenuID" uuid,
	"Name" text,
	"Title" text,
	"Url" text,
	"RefUrl" text,
	"IsJump" boolean,
	primary key ("SubID")
);
create table "MessageSubscription" (
	"SubID" uuid not null,
	"Email" text,
	"CreateTime" timestamp,
	primary key ("SubID")
);
create table "MessageTemplate" (
	"TemplateID" uuid not null,
	"TemplateType" integer,
	"OwnSite" text,
	"TemplateCode" text,
	"TemplateTitle" text,
	"TemplateContent" text,
	"TemplateUrl" text,
	primary key ("TemplateID")
);
create table "Module" (
	"ModuleID" integer generated by default as identity not null,
	"Title" text,
	"PicUrl" text,
	"LinkUrl" text,
	"IsEnabled" boolean not null default false,
	"CreateTime" timestamp not null default now(),
	primary key ("ModuleID")
);
create table "ModuleMap" (
	"MapID" integer generated by default as identity not null,
	"ModuleID" integer not null default 0,
	"Language" text,
	"Title" text,
	"Description" text,
	"IsEnabled" boolean not null default false,
	primary key ("MapID")
);
create table "ModuleProduct" (
	"ID" integer generated by default as identity not null,
	"ModuleID" integer,
	"ProductID" integer,
	"PartNo" text,
	"MFG" text,
	"CreateTime" timestamp not null default now(),
	"PicUrl" text,
	"MallQty" integer,
	"Currency" text,
	primary key ("ID")
);
create table "NewArrival" (
	"ID" uuid not null,
	"ProductID" integer,
	"PartNo" text,
	"MFG" text,
	"PicUrl" text,
	"ProductName" text,
	"Description" text,
	"CreateTime" timestamp,
	"PublishTime" timestamp,
	"IsEnabled" boolean,
	primary key ("ID")
);
create table "NewProduct" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFGID" integer,
	"MFG" text,
	"Package" text,
	"ParentCategory" text,
	"Category" text,
	"Description" text,
	"PicUrl" text,
	"PdfUrl" text,
	"IsRoHS" boolean,
	primary key ("ProductID")
);
create table "NewProductIndex" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	"Index" text,
	"LinkUrl" text,
	primary key ("ProductID")
);
create table "OPrice" (
	"productId" integer not null,
	"quantity" integer,
	"price-usd-1" numeric(20,6),
	"price-usd-2" numeric(20,6),
	"price-usd-3" numeric(20,6),
	"price-usd-4" numeric(20,6),
	"price-usd-5" numeric(20,6),
	primary key ("productId")
);
create table "OProduct" (
	"productId" integer not null,
	"distributor-url" text,
	"manufacturer" text,
	"mpn" text,
	"sku" text,
	"quantity" integer,
	"price-break-1" integer,
	"price-usd-1" numeric(20,6),
	"price-break-2" integer,
	"price-usd-2" numeric(20,6),
	"price-break-3" integer,
	"price-usd-3" numeric(20,6),
	"price-break-4" integer,
	"price-usd-4" numeric(20,6),
	"price-break-5" integer,
	"price-usd-5" numeric(20,6),
	"description" text,
	"InOctopart" boolean,
	"InOemstrade" boolean,
	"InDigipart" boolean,
	"IsEnabled" boolean,
	primary key ("productId")
);
create table "OnlineOrder" (
	"Id" integer generated by default as identity not null,
	"MonthDate" text,
	"TimeDate" timestamp not null default now(),
	"OrderType" text,
	"IsFirst" text,
	"IsNullify" text,
	"Channel" text,
	"CustomerLevel" text,
	"IsCancel" text,
	"CancelReason" text,
	"IsRefund" text,
	"RefundReason" text,
	"RefundRemark" text,
	primary key ("Id")
);
create table "OperateLog" (
	"Id" integer generated by default as identity not null,
	"CreateTime" timestamp not null default now(),
	"Level" text,
	"Logger" text,
	"Message" text,
	"MachineName" text,
	"RequestIP" text,
	"RequestUrl" text,
	"UserAgent" text,
	"Cookie" text,
	"UserIdentity" text,
	"SiteName" text,
	"Arguments" text,
	primary key ("Id")
);
create table "OrderAddress" (
	"OAID" uuid not null,
	"OrderID" uuid,
	"AddressID" uuid,
	"AddressType" integer not null default 0,
	"Contact" text,
	"CompanyName" text,
	"Country" text,
	"State" text,
	"City" text,
	"Address" text,
	"PostalCode" text,
	"Telephone" text,
	"Email" text,
	"VATNo" text,
	"EINCode" text,
	"CreatorID" uuid,
	"CreateAccount" text,
	"CreateTime" timestamp,
	primary key ("OAID")
);
create table "Payments" (
	"PaymentID" uuid not null,
	"PaymentNo" text,
	"SourceBillID" uuid,
	"SourceBillNo" text,
	"SourceBillSubNo" text,
	"SourceBillType" text,
	"BalanceType" text,
	"TransactionID" text,
	"CardType" text,
	"CardNumber" text,
	"OrderSource" integer,
	"AfterSalesID" uuid,
	"PaymentType" integer,
	"PaymentMethod" text,
	"Currency" text,
	"ReceiptUrl" text,
	"CNYExchangeRate" numeric(20,6),
	"TargetExchangeRate" numeric(20,6),
	"Amount" numeric(20,6),
	"Remark" text,
	"CreateTime" timestamp,
	"PaymentReceiptStatus" integer not null default 0,
	"CreatorID" uuid,
	"IsSync" boolean,
	"AccountNum" text,
	"ActualAmount" numeric(20,6),
	"TargetAmount" numeric(20,6) not null default 0,
	"Freight" numeric(20,6),
	"HandlingCharge" numeric(20,6),
	primary key ("PaymentID")
);
create table "PlatformPrice" (
	"ID" uuid not null,
	"ProductID" integer,
	"Distributor" text,
	"PartNo" text,
	"MFG" text,
	"MallQty" integer,
	"Currency" text,
	"Qty1" integer,
	"Price1" numeric(20,6),
	"Qty2" integer,
	"Price2" numeric(20,6),
	"Qty3" integer,
	"Price3" numeric(20,6),
	"Qty4" integer,
	"Price4" numeric(20,6),
	"Qty5" integer,
	"Price5" numeric(20,6),
	"Qty6" integer,
	"Price6" numeric(20,6),
	"Qty7" integer,
	"Price7" numeric(20,6),
	"Qty8" integer,
	"Price8" numeric(20,6),
	"CreateTime" timestamp,
	primary key ("ID")
);
create table "PopularSearches" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	"Index" text,
	"CreateTime" timestamp,
	primary key ("ProductID")
);
create table "PriceCoefficient" (
	"ID" uuid not null,
	"Channel" text,
	"ProfitMargin" text,
	"CreateTime" timestamp,
	primary key ("ID")
);
create table "PriceFilter" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	"LinkUrl" text,
	"CreateTime" timestamp,
	primary key ("ProductID")
);
create table "PriceFormula" (
	"FormulaID" uuid not null,
	"SerialNo" integer,
	"FormulaName" text,
	"SPValue" numeric(20,6),
	"SCOTag" text,
	"ECOTag" text,
	"EPValue" numeric(20,6),
	"Qty1" integer,
	"Rate1" numeric(20,6),
	"Qty2" integer,
	"Rate2" numeric(20,6),
	"Qty3" integer,
	"Rate3" numeric(20,6),
	"Qty4" integer,
	"Rate4" numeric(20,6),
	"Qty5" integer,
	"Rate5" numeric(20,6),
	"Qty6" integer,
	"Rate6" numeric(20,6),
	"Qty7" integer,
	"Rate7" numeric(20,6),
	"Qty8" integer,
	"Rate8" numeric(20,6),
	"CreateTime" timestamp,
	primary key ("FormulaID")
);
create table "ProcureStock" (
	"Id" integer generated by default as identity not null,
	"PartNo" text,
	"Brand" text,
	"Model" text,
	"Quantity" integer not null default 0,
	"UnaTaxPrice" numeric(20,6),
	"TaxInclPrice" numeric(20,6),
	"SalesOrderNo" text,
	"PODeliveryDate" timestamp,
	"Customs" numeric(20,6),
	"VAT" numeric(20,6),
	"Price" numeric(20,6),
	"DateCode" text,
	"LeadTime" text,
	"MinOrderQty" integer,
	"SalesCurrency" text,
	"PurchasePrice" numeric(20,6),
	"PurchaseCurrency" text,
	"Remark" text,
	"FileName" text,
	"FilePath" text,
	"CreateName" text,
	"CreateTime" timestamp,
	primary key ("Id")
);
create table "Product" (
	"GradsJson" text,
	"OrderQty" integer,
	"OrderPrice" numeric(20,6),
	"ItemAmount" numeric(20,6),
	"OLowestPrice" numeric(20,6),
	"LowestPrice" numeric(20,6),
	"MaxQty" integer,
	"Lifecycle" text,
	"ProductUrl" text,
	"MfgUrl" text,
	"FileID" text,
	"Discount" numeric(20,6),
	"Heat" integer,
	"UpdateTime" timestamp,
	"ProductID" integer not null,
	"PartNo" text,
	"MFGID" integer,
	"MFG" text,
	"Package" text,
	"Category" text,
	"Description" text,
	"PicUrl" text,
	"PdfUrl" text,
	"EnabledLeadTimeQty" boolean not null default false,
	"LeadTimeQty" integer not null default 0,
	"IsRoHS" boolean,
	"ParentCategory" text,
	"CategoryCustomName" text,
	primary key ("ProductID")
);
create table "ProductColumn" (
	"ID" integer generated by default as identity not null,
	"ProductID" integer,
	"SerialNo" integer,
	"Column" text,
	"Title" text,
	"Content" text,
	"IsSpecial" boolean,
	primary key ("ID")
);
create table "ProductDescription" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	"Description" text,
	"CreateTime" timestamp,
	primary key ("ProductID")
);
create table "ProductDescriptionKeyword" (
	"Id" uuid not null,
	"Keyword" text,
	"RelatedUrl" text,
	"Weight" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "ProductDescriptionNeedUpdate" (
	"Id" uuid not null,
	"ProductId" integer not null default 0,
	"State" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "ProductIndex" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	"Index" text,
	primary key ("ProductID")
);
create table "ProductPrice" (
	"PartNo" text,
	"MFG" text,
	"IsEnabled" boolean,
	"LeadTime" text,
	"CreateTime" timestamp,
	"ProductID" integer not null,
	"MallQty" integer,
	"MOQ" integer,
	"SPQ" integer,
	"EnabledMOQ" boolean not null default false,
	"EnabledSPQ" boolean not null default false,
	"Currency" text,
	"Qty1" integer,
	"Qty2" integer,
	"Qty3" integer,
	"Qty4" integer,
	"Qty5" integer,
	"Qty6" integer,
	"Qty7" integer,
	"Qty8" integer,
	"Price1" numeric(20,6),
	"Price2" numeric(20,6),
	"Price3" numeric(20,6),
	"Price4" numeric(20,6),
	"Price5" numeric(20,6),
	"Price6" numeric(20,6),
	"Price7" numeric(20,6),
	"Price8" numeric(20,6),
	primary key ("ProductID")
);
create table "ProductRelation" (
	"NewID" integer,
	"OldID" uuid,
	"PartNo" text,
	"NewMfg" text,
	"OldMfg" text,
	"OldUrl" text
);
create table "Promotion" (
	"PID" integer generated by default as identity not null,
	"ActivityName" text,
	"ActivityTag" text,
	"ActivityType" text,
	"CreateTime" timestamp,
	"EffectiveTime" timestamp,
	"ExpirationTime" timestamp,
	"MinCharge" numeric(20,6),
	"Deduction" numeric(20,6),
	"IsEnabled" boolean,
	"Description" text,
	primary key ("PID")
);
create table "PromotionProduct" (
	"DID" integer generated by default as identity not null,
	"PID" integer not null default 0,
	"ProductID" integer,
	"ActivityType" integer,
	"Deduction" numeric(20,6),
	"CreateTime" timestamp,
	"PartNo" text,
	"MFG" text,
	"Category" text,
	primary key ("DID")
);
create table "PurchaseOrder" (
	"Id" uuid not null,
	"No" text,
	"State" integer not null default 0,
	"PaymentState" integer not null default 0,
	"ReceivedState" integer not null default 0,
	"SupplierId" uuid,
	"SupplierName" text,
	"SupplierContactId" uuid,
	"SupplierContactName" text,
	"SettlementMethod" integer not null default 0,
	"FreightMethod" integer not null default 0,
	"DeliveryMethod" integer not null default 0,
	"Tax" numeric(20,6) not null default 0,
	"Currency" text,
	"ExchangeRate" numeric(20,6),
	"GoodsAmount" numeric(20,6) not null default 0,
	"Freight" numeric(20,6) not null default 0,
	"TotalAmount" numeric(20,6) not null default 0,
	"BuyerId" uuid,
	"BuyerName" text,
	"Remark" text,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "PurchaseOrderBom" (
	"Id" uuid not null,
	"PurchasePendingId" uuid,
	"PurchaseOrderId" uuid,
	"PurchaseOrderNo" text,
	"SupplierId" uuid,
	"SupplierName" text,
	"SalesOrderId" uuid,
	"SalesOrderNo" text,
	"SalesOrderBomId" uuid,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Packing" text,
	"LeadTime" text,
	"Quality" text,
	"Origin" text,
	"SilkScreen" text,
	"CostSharing" numeric(20,6),
	"Qty" integer not null default 0,
	"PurchaseQty" integer not null default 0,
	"InboundQty" integer not null default 0,
	"InboundState" integer not null default 0,
	"Currency" text,
	"ExchangeRate" numeric(20,6),
	"UnitPrice" numeric(20,6),
	"Tax" numeric(20,6) not null default 0,
	"UntaxUnitPrice" numeric(20,6),
	"TaxUnitPrice" numeric(20,6),
	"TaxAmount" numeric(20,6),
	"Amount" numeric(20,6),
	"UntaxAmount" numeric(20,6),
	"BuyerId" uuid,
	"BuyerName" text,
	"Remark" text,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "PurchaseOrderFees" (
	"Id" uuid not null,
	"PurchaseOrderId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"Type" text,
	"Name" text,
	"Currency" text,
	"ExchangeRate" numeric(20,6),
	"Tax" numeric(20,6) not null default 0,
	"Amount" numeric(20,6) not null default 0,
	"TaxAmount" numeric(20,6) not null default 0,
	"UntaxAmount" numeric(20,6) not null default 0,
	"Remark" text,
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CreateTime" timestamp not null default now(),
	"UpdaterId" uuid,
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "PurchasePending" (
	"Id" uuid not null,
	"SalesOrderId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"SalesOrderNo" text,
	"CustomerId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CustomerCode" text,
	"CustomerRemark" text,
	"Country" text,
	"Currency" text,
	"ExchangeRate" numeric(20,6),
	"SalesId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"SalesRemark" text,
	"SalesOrderBomId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Qty" integer not null default 0,
	"PurchaseQty" integer not null default 0,
	"UnpurchaseQty" integer not null default 0,
	"UnitPrice" numeric(20,6) not null default 0,
	"IsNoStock" integer not null default 0,
	"State" integer not null default 0,
	"BuyerId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"BuyerRemark" text,
	"IsExpedit" integer not null default 0,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	"SalesOrderBomState" integer not null default 0,
	primary key ("Id")
);
create table "PurchaseQuote" (
	"Id" uuid not null,
	"No" text,
	"State" integer not null default 0,
	"RFQId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"RFQState" integer not null default 0,
	"RFQNo" text,
	"Country" text,
	"Currency" text,
	"SalesId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"BuyerId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"BuyerName" text,
	"BomCount" integer not null default 0,
	"QuoteCount" integer not null default 0,
	"NoStockCount" integer not null default 0,
	"IsExpedit" boolean not null default false,
	"Remark" text,
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	"ProcureManagerId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"ProcureManagerName" text,
	primary key ("Id")
);
create table "PurchaseQuoteBom" (
	"Id" uuid not null,
	"PurchaseQuoteId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"State" integer not null default 0,
	"RFQId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"RFQNo" text,
	"Country" text,
	"Currency" text,
	"SalesId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"BomId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"BomState" integer not null default 0,
	"BomPartNo" text,
	"BomMFG" text,
	"BomDateCode" text,
	"BomPackage" text,
	"BomLeadTime" text,
	"SortNo" integer not null default 0,
	"BomQty" integer not null default 0,
	"BomUnitPrice" numeric(20,6) not null default 0,
	"SalesRemark" text,
	"BuyerId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"QuotePartNo" text,
	"QuoteMFG" text,
	"QuoteDateCode" text,
	"QuotePackage" text,
	"QuoteLeadTime" text,
	"IsNoStock" boolean not null default false,
	"QuoteQty" integer not null default 0,
	"CostPriceUSD" numeric(20,6) not null default 0,
	"QuotePriceUSD" numeric(20,6) not null default 0,
	"CostPriceCNY" numeric(20,6) not null default 0,
	"QuotePriceCNY" numeric(20,6) not null default 0,
	"IsExpedit" boolean not null default false,
	"Remark" text,
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CreateTime" timestamp not null default now(),
	"QuoteTime" timestamp,
	"UpdateTime" timestamp,
	"BdNo" uuid not null default '00000000-0000-0000-0000-000000000000',
	"IsDelete" integer not null default 0,
	"PartNo" text,
	"MFG" text,
	"Package" text,
	"DateCode" text,
	"LeadTime" text,
	"Qty" integer not null default 0,
	"PriceUSD" numeric(20,6) not null default 0,
	"PriceCNY" numeric(20,6) not null default 0,
	primary key ("Id")
);
create table "RFQChangeLog" (
	"ID" integer generated by default as identity not null,
	"SourceID" uuid not null default '00000000-0000-0000-0000-000000000000',
	"Operator" text,
	"CreateTime" timestamp not null default now(),
	"LogData" text,
	primary key ("ID")
);
create table "RecentSpot" (
	"Id" integer not null,
	"ProductId" integer,
	"PartNo" text,
	"MFG" text,
	"Package" text,
	"DateCode" text,
	"Qty" integer not null default 0,
	"Url" text,
	"State" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "RedirectUrl" (
	"ID" uuid not null,
	"Type" integer,
	"CreateTime" timestamp,
	"CustomName" text,
	"RedirectCustomName" text,
	primary key ("ID")
);
create table "ReferrerRecord" (
	"ID" uuid not null,
	"Type" integer not null default 0,
	"SourceBillID" uuid,
	"Location" text,
	"Referrer" text,
	"CreateTime" timestamp,
	"DetailCount" integer,
	"OwnSite" integer,
	"Country" text,
	"Remark" text,
	"CompanyName" text,
	"EmailSuffix" text,
	"NoStockCount" integer,
	"IsAdvertiseSource" integer not null default 0,
	"UtmSource" text,
	"UtmMedium" text,
	"CampaignId" text,
	"AdGroupId" text,
	"Keyword" text,
	"MatchType" text,
	"DeviceModel" text,
	"Device" text,
	"LocPhysicalMs" text,
	primary key ("ID")
);
create table "Region" (
	"RegionID" integer generated by default as identity not null,
	"RegionValue" text,
	"TwoCode" text,
	"NameCN" text,
	"NameEN" text,
	"PostCode" text,
	"TeleCode" text,
	"Group" integer,
	"Flag" text,
	"Continent" text,
	"Language" text,
	"Currency" text,
	"IsEnabled" boolean,
	"TemplateIDs" text,
	"SerialNo" integer,
	primary key ("RegionID")
);
create table "RegionProduct" (
	"ProductID" integer,
	"PartNo" text,
	"MFG" text
);
create table "ReleaseLog" (
	"VersionID" uuid not null,
	"Title" text,
	"Content" text,
	"Author" text,
	"IsEnabled" boolean not null default false,
	"UpdateTime" timestamp,
	"CreateTime" timestamp,
	primary key ("VersionID")
);
create table "ReturnSupplier" (
	"Id" uuid not null,
	"WarehouseSpotStockId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"LotNo" text,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Packing" text,
	"Qty" integer not null default 0,
	"UnitPrice" numeric(20,6) not null default 0,
	"Amount" numeric(20,6) not null default 0,
	"ReturnQty" integer not null default 0,
	"ReturnAmount" numeric(20,6) not null default 0,
	"Quality" text,
	"SilkScreen" text,
	"Origin" text,
	"SupplierName" text,
	"Remark" text,
	"BuyerId" uuid,
	"BuyerName" text,
	"CreatorId" uuid,
	"CreatorName" text,
	"CreateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "ReturnSupplierDetail" (
	"Id" uuid not null,
	"ReturnSupplierId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"WarehouseSpotStockId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Packing" text,
	"Qty" integer not null default 0,
	"UnitPrice" numeric(20,6) not null default 0,
	"Amount" numeric(20,6) not null default 0,
	"ReturnQty" integer not null default 0,
	"ReturnAmount" numeric(20,6) not null default 0,
	"Quality" text,
	"SilkScreen" text,
	"Origin" text,
	"SupplierName" text,
	"BuyerId" uuid,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "RfqStatistic" (
	"JSONobj" text,
	"StatisticPeriodType" integer not null default 0,
	"CreateTime" timestamp
);
create table "Role" (
	"RoleID" uuid not null,
	"RoleName" text,
	"DeptID" uuid,
	"Remark" text,
	"CreateTime" timestamp,
	"HasRole" boolean not null default false,
	primary key ("RoleID")
);
create table "RoleAction" (
	"ID" uuid not null,
	"RoleID" uuid,
	"ActionID" uuid,
	"CreateTime" timestamp not null default now(),
	primary key ("ID")
);
create table "RoleMembersConfig" (
	"RoleID" uuid not null,
	"RoleName" text,
	primary key ("RoleID")
);
create table "RoleMenu" (
	"ID" uuid not null,
	"RoleID" uuid,
	"MenuID" uuid,
	"RouteID" uuid,
	primary key ("ID")
);
create table "Route" (
	"RouteID" uuid not null,
	"RouteCode" text,
	"Name" text,
	"Title" text,
	"Icon" text,
	"ParentCode" text,
	"ParentID" uuid,
	"Level" integer,
	"Url" text,
	"Ref" text,
	"ExpendIcon" text,
	"KeepAlive" boolean,
	"IsSubheader" boolean,
	"EnableApiCache" integer not null default 0,
	primary key ("RouteID")
);
create table "SEOKeyword" (
	"KID" integer generated by default as identity not null,
	"SKeyword" text,
	"PKeyword" text,
	"LinkUrl" text,
	"Weight" integer not null default 0,
	"CreateTime" timestamp,
	primary key ("KID")
);
create table "SalesAnalysisReport" (
	"Id" integer generated by default as identity not null,
	"Type" integer not null default 0,
	"Num" integer not null default 0,
	"StartDate" timestamp not null default now(),
	"EndDate" timestamp not null default now(),
	"SalesData" text,
	primary key ("Id")
);
create table "SalesNotice" (
	"Id" integer generated by default as identity not null,
	"Type" integer not null default 0,
	"TypeName" text,
	"Title" text,
	"Content" text,
	"State" integer not null default 0,
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CreatorName" text,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "SalesNoticeLog" (
	"Id" integer generated by default as identity not null,
	"NoticeId" integer,
	"Type" integer not null default 0,
	"TypeName" text,
	"Title" text,
	"Content" text,
	"CreatorId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"CreatorName" text,
	"CreateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "SalesOrder" (
	"OrderID" uuid not null,
	"OrderNo" text,
	"OrderDate" timestamp not null default now(),
	"OrderSource" integer,
	"CompanyID" uuid,
	"CompanyName" text,
	"ContactID" uuid,
	"ContactName" text,
	"SalerID" uuid,
	"ShipAddressID" uuid,
	"BillingAddressID" uuid,
	"PaymentMethod" text,
	"ShipmentMethod" text,
	"UseAccount" boolean,
	"ExpressAccount" text,
	"ExpressNo" text,
	"Freight" numeric(20,6),
	"HandlingCharge" numeric(20,6),
	"Currency" text,
	"ExchangeRate" numeric(20,6),
	"CNYExchangeRate" numeric(20,6),
	"GoodsAmount" numeric(20,6),
	"TaxAmount" numeric(20,6),
	"CouponCode" text,
	"Allowance" numeric(20,6),
	"TotalAmount" numeric(20,6),
	"PaidAmount" numeric(20,6),
	"RefundAmount" numeric(20,6),
	"CRemark" text,
	"Remark" text,
	"CancelReason" text,
	"CancelWilfulness" text,
	"RefundReason" text,
	"RefundWilfulness" text,
	"DetailCount" integer,
	"OrderStatus" integer,
	"CreatorID" uuid,
	"CreateAccount" text,
	"CreateTime" timestamp,
	"IPAddress" text,
	"AcceptCreditCard" boolean,
	"AcceptPayPal" boolean,
	"DeliveryAttachUrl" text,
	"ErpID" integer,
	"RegSite" integer,
	"OCompanyID" uuid,
	"OCompanyName" text,
	"IsTransfer" boolean not null default false,
	"PaymentStatus" integer,
	"FollowState" integer not null default 0,
	"AfterSalesState" integer,
	"Belong" integer,
	"CancelReasonId" integer,
	"RefundReasonId" integer,
	"SourceOrderNo" text,
	"CustomerID" uuid,
	"WarehouseID" uuid,
	"PaymentType" integer,
	"State" integer not null default 0,
	primary key ("OrderID")
);
create table "SalesOrderChangeLog" (
	"ID" integer generated by default as identity not null,
	"SourceID" uuid not null default '00000000-0000-0000-0000-000000000000',
	"Operator" text,
	"CreateTime" timestamp not null default now(),
	"LogData" text,
	primary key ("ID")
);
create table "SalesOrderLine" (
	"OrderLineID" uuid not null,
	"OrderID" uuid,
	"SerialNo" integer,
	"ProductID" integer,
	"PicUrl" text,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Qty" integer not null default 0,
	"UnitPrice" numeric(20,6),
	"Amount" numeric(20,6),
	"Remark" text,
	"CreatorID" uuid,
	"CreateTime" timestamp,
	"ErpID" integer,
	"UID" text,
	"ItemCode" text,
	"InboundQty" integer not null default 0,
	"OutboundQty" integer not null default 0,
	"AvailableQty" integer not null default 0,
	"NoticeQty" integer not null default 0,
	"CancelReasonId" integer,
	"ReturnQty" integer not null default 0,
	"IsPlatformStock" boolean not null default false,
	primary key ("OrderLineID")
);
create table "Sequence" (
	"Id" integer generated by default as identity not null,
	"Type" integer not null default 0,
	"Value" bigint not null default 0,
	"Year" text,
	primary key ("Id")
);
create table "Setting" (
	"SettingID" text not null,
	"Version" text,
	"UploadFileType" text,
	"MailServerAddress" text,
	"MailServerPort" text,
	"MailAccount" text,
	"MailPassword" text,
	"IsSSL" boolean,
	"UseTestAmount" boolean,
	"CreditCardThreshold" integer,
	"PayPalThreshold" integer,
	"AutoAddCrawler" boolean,
	"MaxVisitsPerIPDay" integer,
	"VerifyBot" boolean,
	"GrossMargin" numeric(20,6),
	"FilteredBrands" text,
	"EnabledTrace" boolean,
	"SalerIDs" text,
	"AccessVerifyThreshold" integer,
	"ExcludedKeywords" text,
	"IsSyncToSatanErp" integer not null default 0,
	primary key ("SettingID")
);
create table "ShopCart" (
	"DtlID" uuid not null,
	"ProductID" integer,
	"PartNo" text,
	"MFG" text,
	"CartID" uuid,
	"OrderID" uuid,
	"CartQty" integer not null default 0,
	"Remark" text,
	"CreatorID" uuid,
	"CreateTime" timestamp,
	"CreateAccount" text,
	"Status" integer not null default 0,
	primary key ("DtlID")
);
create table "SiteMap" (
	"SiteMapID" uuid not null,
	"FileNo" integer,
	"FileName" text,
	"UrlCount" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"SiteMapType" integer not null default 0,
	primary key ("SiteMapID")
);
create table "SiteMapProduct" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	primary key ("ProductID")
);
create table "StatisticSetting" (
	"Id" uuid not null,
	"RfqOnlineOrderRefValue" integer not null default 0,
	"RfqOutOfStockRate" numeric(20,6) not null default 0,
	"UpperLimitRatio" numeric(20,6) not null default 0,
	"LowerLimitRatio" numeric(20,6) not null default 0,
	"StatisticPeriodType" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "StockFilter" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	"LinkUrl" text,
	"CreateTime" timestamp,
	primary key ("ProductID")
);
create table "Supplier" (
	"Id" uuid not null,
	"Name" text,
	"Code" text,
	"Country" text,
	"Address" text,
	"State" integer not null default 0,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "SupplierContact" (
	"Id" uuid not null,
	"SupplierId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"Name" text,
	"Telephone" text,
	"Email" text,
	"WeChat" text,
	"QQ" text,
	"Position" text,
	"Address" text,
	"State" integer not null default 0,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "SysMessage" (
	"ID" uuid not null,
	"Title" text,
	"Content" text,
	"CreateTime" timestamp,
	"PublishTime" timestamp,
	"IsEnabled" boolean,
	primary key ("ID")
);
create table "Sys_OrgPermission" (
	"Id" text not null,
	"OrgId" text,
	"PermissionId" text,
	primary key ("Id")
);
create table "Sys_OrgType" (
	"Id" integer generated by default as identity not null,
	"Name" text,
	"ParentId" integer,
	primary key ("Id")
);
create table "SystemAlarmLog" (
	"ID" integer generated by default as identity not null,
	"Date" text,
	"AlarmType" integer not null default 0,
	"AlarmCount" integer not null default 0,
	"SuccessCount" integer not null default 0,
	"FailureCount" integer not null default 0,
	"SuccessMarkTime" timestamp,
	"FailureMarkTime" timestamp,
	"Message" text,
	"State" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("ID")
);
create table "TDKConfig" (
	"TDKID" uuid not null,
	"TDKCode" text,
	"TDKName" text,
	"TDKType" integer,
	"CreateTime" timestamp,
	primary key ("TDKID")
);
create table "TDKMap" (
	"MapID" uuid not null,
	"TDKID" uuid,
	"ParentName" text,
	"CategoryName" text,
	"CustomName" text,
	"Params" text,
	"Title" text,
	"H1" text,
	"Keywords" text,
	"MetaDesc" text,
	"Description" text,
	"CreateTime" timestamp,
	"URL" text,
	"MFG" text,
	primary key ("MapID")
);
create table "TManufacturer" (
	"ID" integer generated by default as identity not null,
	"MFG" text,
	"Type" integer,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	primary key ("ID")
);
create table "TPrice" (
	"ID" integer not null,
	"ProductID" integer,
	"Qty" integer,
	"PriceUSD1" numeric(20,6),
	"PriceUSD2" numeric(20,6),
	"PriceUSD3" numeric(20,6),
	"PriceUSD4" numeric(20,6),
	"PriceUSD5" numeric(20,6),
	primary key ("ID")
);
create table "TProduct" (
	"ID" integer generated by default as identity not null,
	"ProductID" integer,
	"ProductUrl" text,
	"PartNo" text,
	"MFG" text,
	"Package" text,
	"Description" text,
	"OwnSite" text,
	"InOctopart" boolean,
	"InOemstrade" boolean,
	"InDigipart" boolean,
	"MainCategoryId" integer not null default 0,
	"CategoryId" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	primary key ("ID")
);
create table "Task" (
	"TaskID" uuid not null,
	"TaskName" text,
	"Param" text,
	"Expression" text,
	"Desc" text,
	"Assembly" text,
	"Class" text,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	"RecentRunTime" timestamp,
	"Status" integer,
	"Remark" text,
	primary key ("TaskID")
);
create table "TaskJob" (
	"Id" integer generated by default as identity not null,
	"TaskJobName" text,
	"TaskJobDescription" text,
	"CronExpression" text,
	"CronDescription" text,
	"LatestRunTime" timestamp,
	"Status" integer not null default 0,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "TaskJobLog" (
	"Id" integer generated by default as identity not null,
	"Message" text,
	"Level" text,
	"TimeStamp" timestamp,
	"Exception" text,
	"Properties" text,
	primary key ("Id")
);
create table "TaskLog" (
	"LogID" uuid,
	"TaskID" uuid,
	"LogTitle" text,
	"LogContent" text,
	"CreateTime" timestamp
);
create table "TempQty" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	"Qty" integer,
	primary key ("ProductID")
);
create table "TemplateModel" (
	"Id" integer generated by default as identity not null,
	"State" integer not null default 0,
	"TemplateCode" text,
	"TemplateData" text,
	primary key ("Id")
);
create table "TraceLog" (
	"Id" integer generated by default as identity not null,
	"CreateTime" timestamp not null default now(),
	"Level" text,
	"Logger" text,
	"Message" text,
	"MachineName" text,
	"RequestIP" text,
	"RequestUrl" text,
	"UserAgent" text,
	"Cookie" text,
	"UserIdentity" text,
	"SiteName" text,
	"Source" text,
	primary key ("Id")
);
create table "User" (
	"Location" text,
	"Language" text,
	"Currency" text,
	"RegisteSource" integer,
	"SalerID" uuid,
	"Password" text,
	"ContactID" uuid,
	"GoogleID" text,
	"FaceBookID" text,
	"RegSite" integer,
	"OCompanyID" uuid,
	"UserID" uuid not null,
	"UserName" text,
	"NickName" text,
	"PasswordHash" text,
	"Email" text,
	"Telephone" text,
	"Fax" text,
	"Skype" text,
	"UserType" integer,
	"CompanyID" uuid,
	"CreateTime" timestamp,
	"UpdateTime" timestamp,
	"IpAddress" text,
	"LastLogInTime" timestamp,
	"Status" integer,
	primary key ("UserID")
);
create table "UserAgent" (
	"ID" uuid not null,
	"Name" text,
	primary key ("ID")
);
create table "UserFavorites" (
	"Id" integer generated by default as identity not null,
	"UserId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"ProductId" integer not null default 0,
	"Manufacturer" text,
	"PartNo" text,
	"ImageUrl" text,
	"ProductUrl" text,
	primary key ("Id")
);
create table "UserOperationLog" (
	"Id" uuid not null,
	"Operator" text,
	"OperatorId" uuid,
	"OperationDetail" text,
	"CreateTime" timestamp,
	primary key ("Id")
);
create table "UserRole" (
	"URID" uuid not null,
	"UserID" uuid,
	"RoleID" uuid,
	primary key ("URID")
);
create table "VerifyInfo" (
	"VerifyID" uuid not null,
	"UserAccount" text,
	"VerifyCode" text,
	"CreateTime" timestamp,
	"InvalidTime" timestamp,
	"VerifyTime" timestamp,
	"RegSite" integer,
	primary key ("VerifyID")
);
create table "ViewedProduct" (
	"ProductID" integer not null,
	"PartNo" text,
	"MFG" text,
	"CreateTime" timestamp,
	"Views" integer,
	primary key ("ProductID")
);
create table "WarehouseInbound" (
	"Id" uuid not null,
	"No" text,
	"Type" integer not null default 0,
	"SourceId" uuid,
	"SourceNo" text,
	"State" integer not null default 0,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Packing" text,
	"Quality" text,
	"SilkScreen" text,
	"Origin" text,
	"SupplierName" text,
	"Qty" integer not null default 0,
	"Currency" text,
	"UnitPrice" numeric(20,6),
	"Tax" numeric(20,6),
	"TaxUnitPrice" numeric(20,6),
	"TotalPrice" numeric(20,6) not null default 0,
	"InboundQty" integer not null default 0,
	"Tariffs" numeric(20,6) not null default 0,
	"Freight" numeric(20,6) not null default 0,
	"TestingFee" numeric(20,6) not null default 0,
	"ProcessCost" numeric(20,6) not null default 0,
	"OtherCost" numeric(20,6) not null default 0,
	"OrderId" uuid,
	"OrderNo" text,
	"BomId" uuid,
	"BuyerId" uuid,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "WarehouseOutbound" (
	"Id" uuid not null,
	"No" text,
	"OrderId" uuid,
	"OrderNo" text,
	"UntaxAmount" numeric(20,6) not null default 0,
	"CustomerName" text,
	"Currency" text,
	"TotalAmount" numeric(20,6) not null default 0,
	"Freight" numeric(20,6) not null default 0,
	"SalesId" uuid,
	"BuyerId" uuid,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"Num" integer not null default 0,
	primary key ("Id")
);
create table "WarehouseOutboundDetail" (
	"Id" uuid not null,
	"WarehouseInboundId" uuid,
	"WarehouseInboundNo" text,
	"WarehouseOutboundId" uuid,
	"WarehouseOutboundNo" text,
	"WarehouseStockId" uuid,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Qty" integer not null default 0,
	"Quality" text,
	"SilkScreen" text,
	"Origin" text,
	"SupplierName" text,
	"UnitPrice" numeric(20,6),
	"Tax" numeric(20,6),
	"TotalPrice" numeric(20,6) not null default 0,
	"OutboundQty" integer not null default 0,
	"OrderId" uuid,
	"OrderNo" text,
	"BomId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "WarehouseSpotStock" (
	"Id" uuid not null,
	"Type" integer not null default 0,
	"AfterSalesId" uuid,
	"AfterSalesNo" text,
	"LotNo" text,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Packing" text,
	"Quality" text,
	"SilkScreen" text,
	"Origin" text,
	"SupplierName" text,
	"Qty" integer not null default 0,
	"Currency" text,
	"UnitPrice" numeric(20,6),
	"Tax" numeric(20,6),
	"TaxUnitPrice" numeric(20,6),
	"TotalPrice" numeric(20,6) not null default 0,
	"Tariffs" numeric(20,6) not null default 0,
	"Freight" numeric(20,6) not null default 0,
	"ProcessCost" numeric(20,6) not null default 0,
	"OtherCost" numeric(20,6) not null default 0,
	"AvailableQty" integer not null default 0,
	"BuyerId" uuid,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "WarehouseSpotStockDetail" (
	"Id" uuid not null,
	"Type" integer not null default 0,
	"AfterSalesId" uuid,
	"AfterSalesNo" text,
	"AfterSalesBomId" uuid,
	"AfterSalesDetailId" uuid,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Packing" text,
	"Quality" text,
	"SilkScreen" text,
	"Origin" text,
	"SupplierName" text,
	"Qty" integer not null default 0,
	"Currency" text,
	"UnitPrice" numeric(20,6),
	"BuyerId" uuid,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	primary key ("Id")
);
create table "WarehouseStock" (
	"Id" uuid not null,
	"LotNo" text,
	"PartNo" text,
	"MFG" text,
	"DateCode" text,
	"Package" text,
	"Packing" text,
	"Quality" text,
	"SilkScreen" text,
	"Origin" text,
	"SupplierName" text,
	"Qty" integer not null default 0,
	"Currency" text,
	"UnitPrice" numeric(20,6),
	"Tax" numeric(20,6),
	"TaxUnitPrice" numeric(20,6),
	"TotalPrice" numeric(20,6) not null default 0,
	"Tariffs" numeric(20,6) not null default 0,
	"Freight" numeric(20,6) not null default 0,
	"ProcessCost" numeric(20,6) not null default 0,
	"OtherCost" numeric(20,6) not null default 0,
	"InboundId" uuid not null default '00000000-0000-0000-0000-000000000000',
	"InboundNo" text,
	"InboundQty" integer not null default 0,
	"InboundType" integer not null default 0,
	"AvailableQty" integer not null default 0,
	"OrderId" uuid,
	"OrderNo" text,
	"BomId" uuid,
	"BuyerId" uuid,
	"CreatorId" uuid,
	"CreateTime" timestamp not null default now(),
	"UpdateTime" timestamp,
	primary key ("Id")
);
create table "Warehouses" (
	"WarehouseID" uuid not null,
	"Name" text,
	primary key ("WarehouseID")
);
create table "WhiteIP" (
	"IP" text
);
