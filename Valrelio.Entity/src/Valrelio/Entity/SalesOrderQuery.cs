/*
 * Paged query for sales orders: text filters for order number, company, creating account, PartNo,
 * saler, order status and follow state, plus optional lists of company IDs, payment statuses and
 * cancel reason IDs. Nullable numbers let an unset order source or Belong filter differ from zero.
 */
using Valrelio.Model.PagerModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    public class SalesOrderQuery : BaseQuery
    {
        public string OrderNo { get; set; }
        public string CompanyName { get; set; }
        public string CreateAccount { get; set; }
        public string PartNo { get; set; }
        public string SalerID { get; set; }
        public Guid?[] CompanyIDs { get; set; }
        public string OrderStatus { get; set; }
        public List<int?> PaymentStatus { get; set; }
        public int? OrderSource { get; set; }
        public string FollowState { get; set; }
        public int? Belong { get; set; }

        public List<int?> CancelReasonIds { get; set; }
    }
}
