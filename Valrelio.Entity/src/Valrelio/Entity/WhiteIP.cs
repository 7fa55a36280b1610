using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// WhiteIP
    /// </summary>
    [Chloe.Annotations.Table(Name = "WhiteIP")]
    public class WhiteIP
    {
        /// <summary>
        /// IP
        /// </summary>
        public string IP { get; set; }
    }
}
