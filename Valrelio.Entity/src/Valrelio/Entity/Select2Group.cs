/*
 * Holds a text label with a list of Select2Item children. The children list starts empty, under
 * either constructor, so items can be added without a null check.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
  public class Select2Group
    {
        /// <summary>
        /// 文本
        /// </summary>
        public string text { get; set; }
        /// <summary>
        /// 子项
        /// </summary>
        public List<Select2Item> children { get; set; } = new List<Select2Item>();
        public Select2Group()
        {

        }
        public Select2Group(string text)
        {
            this.text = text;
        }
    }
}
