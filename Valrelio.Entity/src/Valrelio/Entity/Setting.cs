/*
 * Site-wide configuration row keyed by a string SettingID, holding upload file types, outgoing
 * mail server details, payment risk thresholds, crawler and per-IP visit limits, a gross margin
 * and keyword, brand and sales filters. Most flags and limits are nullable, so an unset value
 * reads as null rather than false or zero, and code reading them must choose its own default.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table(Name = "Setting")]
public class Setting
{
    [Column(IsPrimaryKey = true)]
    public string SettingID { get; set; }
    public string Version { get; set; }

    /// <summary>
    /// 图片文件后缀(格式：jpg|png|gif|jpeg|bmp;)
    /// </summary>
    public string UploadFileType { get; set; }
    #region 内容发送邮件

    public string MailServerAddress { get; set; }

    /// <summary>
    /// The port is held as text, so it must be parsed to a number before a mail connection can use
    /// it.
    /// </summary>
    public string MailServerPort { get; set; }

    public string MailAccount { get; set; }

    public string MailPassword { get; set; }

    public bool? IsSSL { get; set; }

    #endregion 内容发送邮件

    /// <summary>
    /// 是否试单高风险
    /// </summary>
    public bool? UseTestAmount { get; set; }

    /// <summary>
    /// 信用卡风控阀值
    /// </summary>
    public int? CreditCardThreshold { get; set; }

    /// <summary>
    /// paypal高风险阀值
    /// </summary>
    public int? PayPalThreshold { get; set; }

    /// <summary>
    /// 是否自动添加爬虫标识
    /// </summary>
    public bool? AutoAddCrawler { get; set; }

    /// <summary>
    /// 相同ip请求单日限制（0：无限制）
    /// </summary>
    public int? MaxVisitsPerIPDay { get; set; }

    /// <summary>
    /// 校验Googlebot
    /// </summary>
    public bool? VerifyBot { get; set; }

    /// <summary>
    /// 毛利率
    /// </summary>
    public decimal? GrossMargin { get; set; }

    /// <summary>
    /// 报价屏蔽MFG
    /// </summary>
    public string FilteredBrands { get; set; }

    /// <summary>
    /// 是否开启RFQ链路记录
    /// </summary>
    public bool? EnabledTrace { get; set; }

    /// <summary>
    /// 私海客户无法检索到型号(搜索引擎访问可放行)
    /// </summary>
    public string SalerIDs { get; set; }

    /// <summary>
    /// 最大搜索次数（小于5天）
    /// </summary>
    public int? AccessVerifyThreshold { get; set; }

    /// <summary>
    /// 关键词排除
    /// </summary>
    public string ExcludedKeywords { get; set; }

    /// <summary>
    /// 是否需要同步到Satanerp系统 0 否 1 需要
    /// </summary>
    public int IsSyncToSatanErp { get; set; }
}
