// Stand-in for the maker's data access layer: the attributes that shape its tables.
using System;

namespace TortaliaSoftware.NetDataAccessLayer.Attributes
{
    /// <summary>
    /// The class gets no table
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IgnoreClassAttribute : Attribute
    {
    }

    /// <summary>
    /// A list of children, whose table holds the parent's key in the foreign key column
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ChildObjectAttribute : Attribute
    {
        public ChildObjectAttribute(string foreignKey) { ForeignKey = foreignKey; }

        public string ForeignKey { get; private set; }
    }

    /// <summary>
    /// The reference back to the parent, whose key the foreign key column holds
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ParentObjectAttribute : Attribute
    {
        public ParentObjectAttribute(string foreignKey) { ForeignKey = foreignKey; }

        public string ForeignKey { get; private set; }
    }
}
