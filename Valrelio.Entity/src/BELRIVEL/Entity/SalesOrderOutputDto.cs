/*
 * Returns an order's ID with its company's ID, both as nullable Guids.
 */
using System;

namespace BELRIVEL.Entity
{
    public class SalesOrderOutputDto
    {
        public Guid? OrderID { get; set; }
        public Guid? CompanyID { get; set; }
    }
}
