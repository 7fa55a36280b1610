// Stand-in for the Chloe ORM: its mapping attributes, read by Chloe.Mapping to build linq2db's mapping.
namespace Chloe.Annotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute() { }
        public TableAttribute(string name) { this.Name = name; }
        public string Name { get; set; }
    }

    /// <summary>
    /// This stub has only Name and IsPrimaryKey; Chloe's ColumnAttribute also carries DbType and
    /// Length.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ColumnAttribute : Attribute
    {
        public ColumnAttribute() { }
        public ColumnAttribute(string name) { this.Name = name; }
        public string Name { get; set; }
        public bool IsPrimaryKey { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class NotMappedAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AutoIncrementAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class NonAutoIncrementAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SequenceAttribute : Attribute
    {
        public SequenceAttribute(string name) { this.Name = name; }
        public string Name { get; set; }
    }
}
