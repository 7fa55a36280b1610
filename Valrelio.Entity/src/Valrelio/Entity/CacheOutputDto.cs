/*
 * Describes cache entries. The output record reports a key, name, description, stored value and
 * whether a cache exists, while CacheRoot and its nested Cache class map an XML list of entries.
 */
using System.Xml.Serialization;

namespace Valrelio.Entity
{
    public class CacheOutputDto
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public bool HasCache { get; set; }
        public string Value { get; set; }
        public string Desc { get; set; }
    }

    public class CacheRoot
    {
        /// <summary>
        /// Each repeated Cache element fills one array item, and no wrapping element surrounds
        /// them.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Cache")]
        public Cache[] CacheList { get; set; }

        [XmlType(AnonymousType = true)]
        public class Cache
        {
            /// <summary>
            /// Key, Name and Desc are read from attributes of the Cache element, not from child
            /// elements.
            /// </summary>
            [XmlAttribute]
            public string Key { get; set; }
            [XmlAttribute]
            public string Name { get; set; }
            [XmlAttribute]
            public string Desc { get; set; }
        }
    }
}
