/*
 * Holds a long counter per Type; Year defaults to the current year as a four-digit string.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;

public class Sequence
{
	[Column(IsPrimaryKey = true)]
	public int Id { get; set; }

	public int Type { get; set; }

	public long Value { get; set; }

	public string Year { get; set; } = DateTime.Now.ToString("yyyy");
}
