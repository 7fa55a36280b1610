/*
 * BlackSession is a row of blocked session values with a Guid key and creation time.
 */
using TALVARIO.DB;

namespace Valrelio.Entity
{
    [Chloe.Annotations.Table(Name = "BlackSession")]
    public class BlackSession
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public string Session { get; set; }
        public DateTime? CreateTime { get; set; }

    }
}
