/*
 * Holds a select2 group node: a text label plus its child items.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// select2分组节点对象
    /// </summary>
    public class Select2Group
    {
        //子节点
        public List<Select2Item> children { get; set; } = new List<Select2Item>();

        /// <summary>
        /// Either constructor leaves children as an empty list, ready for Add calls.
        /// </summary>
        public Select2Group(string text)
        {
            this.text = text;
        }
        public Select2Group()
        {

        }

        public string text { get; set; }

    }
}
