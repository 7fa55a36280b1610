/*
 * Wraps a report's data of any type with the report name and a total count.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace Valrelio.Entity
{
    public class ReportBaseViewModel<T>
    {
        public string ReportName { get; set; }//报告表名
        /// <summary>
        /// The default is default(T): null for reference types and zero for value types until Data
        /// is set.
        /// </summary>
        private T data = default(T);
        public T Data { get =>data; set => data = value; }
        public int Total { get; set; }

    }
}
