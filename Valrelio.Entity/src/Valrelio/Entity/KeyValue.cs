/*
 * A serializable pair made of a string key and a string value.
 */
using System;
using Valrelio.Entity;

namespace Valrelio.Entity
{
    [Serializable]
    public class KeyValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
