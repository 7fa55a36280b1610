/*
 * Department option tree: each node holds an ID, a name, an optional function type and nested
 * children.
 */
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class DeptOption
    {
        public Guid DeptID { get; set; }
        public string DeptName { get; set; }
        public int? FunctionType { get; set; }
        public List<DeptOption> Children { get; set; }
    }
}
