namespace Valrelio.Entity;

public enum ParamCode
{
    /// <summary>
    /// 图片尺寸大小限制
    /// </summary>
    ImgSizeLimit = 0,

    /// <summary>
    /// 上传文件类型
    /// </summary>
    UploadFileType = 1,

    /// <summary>
    /// 页面告警时间
    /// </summary>
    PageAlarmDuration = 2,

    /// <summary>
    /// Sql告警时间
    /// </summary>
    SqlAlarmDuration = 3,

    /// <summary>
    /// 内部管理系统 或 CRM 对接 唯一密钥
    /// </summary>
    SyncApiKey = 4,

    /// <summary>
    /// 文件域名
    /// </summary>
    DomainSuffix = 5,

    /// <summary>
    /// 是否禁止所有爬虫
    /// </summary>
    ForbidAllCrawler = 6,

    /// <summary>
    /// 是否使用API请求 N 生成html
    /// </summary>
    UseApiRequest = 7,

    /// <summary>
    /// 是否启用跟踪日志
    /// </summary>
    TrackLog = 8,

    /// <summary>
    /// 水印地址
    /// </summary>
    WaterMarkUrl = 9,

    /// <summary>
    /// 邮件服务器地址
    /// </summary>
    MailServerAddress = 10,

    /// <summary>
    /// 邮箱服务器端口
    /// </summary>
    MailServerPort = 11,

    /// <summary>
    /// 是否使用SSL连接
    /// </summary>
    IsSSL = 12,

    /// <summary>
    /// 用户邮箱
    /// </summary>
    MailAccount = 13,

    /// <summary>
    /// 邮箱密码
    /// </summary>
    MailPassword = 14,

    WarterMarkText = 15
}
