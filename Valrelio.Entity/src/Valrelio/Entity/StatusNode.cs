/*
 * A named node with a checked state that may be null.
 */
namespace Valrelio.Entity
{
    public class StatusNode
    {
        public string NodeName { get; set; }
        public bool? Checked{ get; set; }
    }
}
