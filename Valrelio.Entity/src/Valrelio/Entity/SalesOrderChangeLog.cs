/*
 * Audit entry for one change to a customer order, holding the operator, the time and the changed
 * data as JSON text. SourceID starts as a fresh random Guid, so callers must overwrite it with the
 * order's ID.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;

[Table(Name=$"SalesOrderChangeLog")]
public class SalesOrderChangeLog
{
	[Column(IsPrimaryKey = true)]
	public int ID { get; set; }
	/// <summary>
	/// 修改记录对应的数据（客户订单）ID
	/// </summary>
	public Guid SourceID { get; set; }=Guid.NewGuid();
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
