/*
 * Lightweight department tree node with an ID, a name, a nullable function type and recursive
 * child options.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class DeptOption
    {
        public Guid DeptID { get; set; }
        public string DeptName { get; set; }

        public int? FunctionType { get; set; }

        public List<DeptOption> Children { get; set; }

    }
}
