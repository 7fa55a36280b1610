namespace Valrelio.Entity
{
    /// <summary>
    /// Flat tier-price payload for one product: BaseQty/BasePrice plus up to eight Qty/Price pairs,
    /// each pair read together, all nullable so an omitted tier arrives as null.
    /// </summary>
    public class CustomPriceInputDto
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public int? ProductID { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; }

        /// <summary>
        /// 档位 1 2 3
        /// </summary>
        public int? PriceModel { get; set; }

        /// <summary>
        /// 商城库存
        /// </summary>
        public int? MallQty { get; set; }

        /// <summary>
        /// 档位1 -- 起订量
        /// </summary>
        public int? BaseQty { get; set; }

        /// <summary>
        /// 档位1 -- 起订量价格
        /// </summary>
        public decimal? BasePrice { get; set; }

        /// <summary>
        /// 货币
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// 量1
        /// </summary>
        public int? Qty1 { get; set; }

        /// <summary>
        /// 量1价格
        /// </summary>
        public decimal? Price1 { get; set; }

        /// <summary>
        /// 量2
        /// </summary>
        public int? Qty2 { get; set; }

        /// <summary>
        /// 量2价格
        /// </summary>
        public decimal? Price2 { get; set; }

        /// <summary>
        /// 量3
        /// </summary>
        public int? Qty3 { get; set; }

        /// <summary>
        /// 量3价格
        /// </summary>
        public decimal? Price3 { get; set; }

        /// <summary>
        /// 量4
        /// </summary>
        public int? Qty4 { get; set; }

        /// <summary>
        /// 量4价格
        /// </summary>
        public decimal? Price4 { get; set; }

        /// <summary>
        /// 量5
        /// </summary>
        public int? Qty5 { get; set; }

        /// <summary>
        /// 量5价格
        /// </summary>
        public decimal? Price5 { get; set; }

        /// <summary>
        /// 量6
        /// </summary>
        public int? Qty6 { get; set; }

        /// <summary>
        /// 量6价格
        /// </summary>
        public decimal? Price6 { get; set; }

        /// <summary>
        /// 量7
        /// </summary>
        public int? Qty7 { get; set; }

        /// <summary>
        /// 量7价格
        /// </summary>
        public decimal? Price7 { get; set; }

        /// <summary>
        /// 量8
        /// </summary>
        public int? Qty8 { get; set; }

        /// <summary>
        /// 量8价格
        /// </summary>
        public decimal? Price8 { get; set; }

        /// <summary>
        /// 产品阶梯报价启用 0关闭 1启用   false关闭 true启用
        /// </summary>
        public bool? EnabledPrice { get; set; }

        /// <summary>
        /// 产品阶梯报价量是否储存并跟随商城库存 0未启用 1已启用   false未启用 true已启用
        /// </summary>
        public bool? EnabledQty { get; set; }

        /// <summary>
        /// 标记无货
        /// </summary>
        public bool? MarkNoStock { get; set; }

        /// <summary>
        /// 档位1 -- 起订量
        /// </summary>
        public int? MOQ { get; set; }

        /// <summary>
        /// 起订量是否储存并跟随商城库存(传bool型,其它的不用管) 0未启用 1已启用
        /// </summary>
        public bool? EnabledMOQ { get; set; }

        /// <summary>
        /// 量1 -- 起订量
        /// </summary>
        public int? SPQ { get; set; }

        /// <summary>
        /// SPQ是否储存并跟随商城库存(传bool型,其它的不用管) 0未启用 1已启用
        /// </summary>
        public bool? EnabledSPQ { get; set; }

        /// <summary>
        /// 交货周期(列表的富文本请传字符串,显示的富文本请包个列传LeadTimeList此类型和上面类型对应,其余参考此)
        /// </summary>
        public string LeadTime { get; set; }

        /// <summary>
        /// LeadTime启用关闭的标志(启用传True,不启用传false)
        /// </summary>
        public bool EnabledLeadTimeQty { get; set; }

        /// <summary>
        /// LeadTime储存值
        /// </summary>
        public int LeadTimeQty { get; set; }
    }
}
