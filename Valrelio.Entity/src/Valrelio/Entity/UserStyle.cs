/*
 * Wraps a single StyleValue string and has no key or table attributes.
 */
using Chloe.Annotations;
namespace Valrelio.Entity;

public class UserStyle
{
	public string StyleValue { get; set; }
}
