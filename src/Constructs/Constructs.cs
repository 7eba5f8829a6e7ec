/*
 * Defines three name/value records: MetaData, Header, and Attribute, which adds a Replace flag.
 * Each class carries the SerializableClass marker, each property carries SerializableProperty, and
 * each class has a public parameterless constructor. They only hold values.
 */
using System;
using BelveNex.Plugins.Amazon.Data;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Constructs
{
    #region Common Constructs

    [SerializableClass]
    public class MetaData
    {
        [SerializableProperty]
        public string Name { get; set; }

        [SerializableProperty]
        public string Value { get; set; }

        public MetaData() { }
    }

    [SerializableClass]
    public class Header
    {
        [SerializableProperty]
        public string Name { get; set; }

        [SerializableProperty]
        public string Value { get; set; }

        public Header() { }
    }

    /// <summary>
    /// Shares its simple name with Data.Attribute, which has Type in place of Replace. Inside the
    /// Constructs namespaces an unqualified Attribute names this class, and Replace starts false.
    /// </summary>
    [SerializableClass]
    public class Attribute
    {
        [SerializableProperty]
        public string Name { get; set; }

        [SerializableProperty]
        public string Value { get; set; }

        [SerializableProperty]
        public bool Replace { get; set; }

        public Attribute() { }

    }

    #endregion
}
