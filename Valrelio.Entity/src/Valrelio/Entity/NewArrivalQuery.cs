namespace Valrelio.Entity
{
    /// <summary>
    /// 新品查询
    /// </summary>
	public class NewArrivalQuery : BaseQuery
	{
		/// <summary>
		/// New arrivals filtered by part number.
		/// </summary>
		public string PartNo { get; set; }
	}
}
