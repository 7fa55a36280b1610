/*
 * Visitor-identification query: an IP filter on top of inherited BaseQuery fields.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 访客标识查询参数
    /// </summary>
    public class AccessIdentifyQuery : BaseQuery
    {
        public string IP { get; set; }
    }
}
