/*
 * Audit entry for one change to an RFQ (BomMaster), the RFQ counterpart of SalesOrderChangeLog.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;

[Table(Name=$"RFQChangeLog")]
public class RFQChangeLog
{
	[Column(IsPrimaryKey = true)]
	public int ID { get; set; }
	/// <summary>
	/// 修改记录对应的数据（需求单）ID
	/// </summary>
	public Guid SourceID { get; set; }
	/// <summary>
	/// 操作人
	/// </summary>
	public string Operator { get; set; }=string.Empty;
	/// <summary>
	/// 操作时间
	/// </summary>
	public DateTime CreateTime { get; set; } = DateTime.Now;
	/// <summary>
	/// 数据json序列化
	/// </summary>
	public string LogData { get; set; } =string.Empty;
}
