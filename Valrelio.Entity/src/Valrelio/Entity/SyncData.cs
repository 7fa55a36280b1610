/*
 * Two plain shapes, each pairing one string with an int No, without mapping attributes.
 */
namespace Valrelio.Entity;

public class ModelA
{
	public string A { get; set; }

	public int No { get; set; }
}
public class ModelB
{

	public string B { get; set; }

	public int No { get; set; }
}
