/*
 * Maps customer companies to the Company table and defines CompanyBase, a cut-down copy of three
 * Company fields stored as a search document in Elasticsearch. Company holds contact and address
 * data, status flags, RFQ and order milestone times, and sales ownership through SalerID, ParentID
 * and LastSalerId. SalerName, LastSalerName, CountryN, SCount and IsNew are not stored and carry
 * values set by code. New instances start with CompanyCategory "3", OriginId 2 and CompanyLevel
 * "9", so an insert that never sets them saves those values.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 公司表
    /// </summary>
    [Table(Name = "Company")]
    public class Company
    {
        /// <summary>
        /// Empty explicit constructor. It keeps new Company() available if other constructors are
        /// added, since C# then stops generating the implicit one.
        /// </summary>
        public Company()
        {
        }

        /// <summary>
        /// 公司ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? CompanyID { get; set; }
        /// <summary>
        /// 公司Code
        /// </summary>
        public string CompanyCode { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 公司类型
        /// </summary>
        public int? CompanyType { get; set; }
        /// <summary>
        /// 销售员ID
        /// </summary>
        public Guid? SalerID { get; set; }
        /// <summary>
        /// 销售员名称
        /// </summary>
        [NotMapped]
        public string SalerName { get; set; }
        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Not stored. It holds only what code sets beside Country on the loaded object.
        /// </summary>
        [NotMapped]
        public string CountryN { get; set; }
        /// <summary>
        /// 洲/省
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// 城市
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 网址
        /// </summary>
        public string WebSite { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone { get; set; }
        /// <summary>
        /// 邮编
        /// </summary>
        public string PostalCode { get; set; }
        /// <summary>
        /// 清关形式
        /// </summary>
        public string ClearingForm { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 是否黑名单
        /// </summary>
        public bool? IsBlack { get; set; }
        /// <summary>
        /// 是否简易注册
        /// </summary>
        public bool? IsReg { get; set; }
        /// <summary>
        /// 状态 0 正常 1 冻结 
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 注册Ip
        /// </summary>
        public string RegIP { get; set; }
        /// <summary>
        /// 注册Ip地址
        /// </summary>
        public string RegLocation { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool? IsDeleted { get; set; }

        /// <summary>
        /// 询价记录数量
        /// </summary>
        [NotMapped]
        public int SCount { get; set; }
        /// <summary>
        /// 是否新客户
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }

        /// <summary>
        ///ERP客户ID
        /// </summary>
        public int? ErpID { get; set; }

        /// <summary>
        ///创建客户的人
        /// </summary>
        public Guid? ParentID { get; set; }
        /// <summary>
        ///客户类型
        /// </summary>
        public string CompanyCategory { get; set; } = "3";
        /// <summary>
        ///客户来源
        /// </summary>
        public int? OriginId { get; set; } = 2;

        /// <summary>
        /// 客户级别
        /// </summary>
        public string CompanyLevel { get; set; } = "9";
        /// <summary>
        /// 首次询价时间
        /// </summary>
        public DateTime? FirstRFQTime { get; set; }
        /// <summary>
        /// 最后询价时间
        /// </summary>
        public DateTime? LastRFQTime { get; set; }
        /// <summary>
        /// 首次订单时间
        /// </summary>
        public DateTime? FirstOrderTime { get; set; }
        /// <summary>
        /// 最后订单时间
        /// </summary>
        public DateTime? LastOrderTime { get; set; }
        /// <summary>
        /// 首次完成订单时间
        /// </summary>
        public DateTime? FirstCompletOrderTime { get; set; }
        /// <summary>
        /// 转移时间
        /// </summary>
        public DateTime? TransferTime { get; set; }
        /// <summary>
        /// 最后一个联系的id
        /// </summary>
        public Guid? LastSalerId { get; set; }
        /// <summary>
        /// 最后一个联系的人名
        /// </summary>
        [NotMapped]
        public string LastSalerName { get; set; } = string.Empty;
    }

    /// <summary>
    /// Index document for company search. IdProperty makes CompanyID the document id, so indexing a
    /// company again replaces its earlier document. Nothing here ties it to Company at runtime, so
    /// after a name or country change the index keeps the old values until a new CompanyBase is
    /// indexed.
    /// </summary>
    [Nest.ElasticsearchTypeAttribute(Name = "CompanyBase", IdProperty = "CompanyID")]
    public class CompanyBase
    {
        /// <summary>
        /// Keyword mapping, matched only as an exact whole value.
        /// </summary>
        [Nest.Keyword]
        public Guid? CompanyID { get; set; }

        /// <summary>
        /// Analyzed as full text with the standard analyzer. A name is split into lowercased words,
        /// so a query for one word can match a multi-word name.
        /// </summary>
        [Nest.Text(Index = true, Analyzer = "standard")]
        public string CompanyName { get; set; }

        /// <summary>
        /// Exact-match keyword, usable for filtering by country.
        /// </summary>
        [Nest.Keyword]
        public string Country { get; set; }



    }
}
