/*
 * One named step of a progress bar with a nullable checked state.
 */
namespace BELRIVEL.Entity
{
    public class StatusNode
    {
        public string NodeName { get; set; }
        public bool? Checked { get; set; }
    }
}
