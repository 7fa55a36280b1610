/*
 * Declares an empty BaseQuery subclass and a holder whose only value is a nullable date.
 */
using System;

namespace Valrelio.Entity
{
    public class DailyInquirieDto : BaseQuery
    {
    }

    public class DailyExDto
    {
        /// <summary>
        /// Unset, Date reads null.
        /// </summary>
        private DateTime? d = null;
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime? Date
        {
            get
            {
                return d;
            }
            set
            {
                d = value;
            }
        }

    }

}
