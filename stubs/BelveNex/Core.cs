// Stand-in for the BelveNex automation host (not rebuilt): the attributes by which the host
// finds an action, its activities and their binders. Metadata only; no licence decision is made.
using System;

namespace BelveNex.Core
{
    public enum ActionCategory
    {
        CloudCategory,
        Connectivity,
        Amazon
    }

    public enum LicenseType
    {
        AutostartOnly,
        System_Plugins,
        StandardRequired
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionAttribute : Attribute
    {
        public string Tag { get; set; }
        public Type DefaultActivity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionMetadataAttribute : Attribute
    {
        public Type ResourceClass { get; set; }
        public int HelpId { get; set; }
        public string TitleResource { get; set; }
        public string DescriptionResource { get; set; }
        public string KeywordsResource { get; set; }
        public string LicenseId { get; set; }
        public ActionCategory Category { get; set; }
        public LicenseType LicenseNeeded { get; set; }
    }

    /// <summary>Renames a parameter of an action's lines from From to To before a step is loaded.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ParameterMapAttribute : Attribute
    {
        public string From { get; set; }
        public string To { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Id { get; set; }
        public Type BinderType { get; set; }
        public Type BelongsTo { get; set; }
        public string DefaultAttribute { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityMetadataAttribute : Attribute
    {
        public Type ResourceClass { get; set; }
        public string LabelResource { get; set; }
        public string TitleResource { get; set; }
        public string CategoryResource { get; set; }
        public string KeywordsResource { get; set; }
        public int HelpId { get; set; }
        /// <summary>Marks the step that opens a named session other steps refer to.</summary>
        public bool CreatesSession { get; set; }
    }

    /// <summary>Marks a class whose instances are stored as child elements of a step's line.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SerializableClassAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SerializablePropertyAttribute : Attribute
    {
    }
}
