/*
 * Defines small data holders: AttachFile with one name, NameValueData as a name and value pair,
 * and Data.Attribute, which adds a Type string. The serialization markers decorate the properties
 * of NameValueData and Attribute.
 */
using System;


namespace BelveNex.Plugins.Amazon.Data
{
    public class AttachFile
    {
        public String Name { get; set; }
    }

    #region NameValueData

    /// <summary>
    /// Name and value pair.
    /// </summary>
    public class NameValueData
    {
        [SerializableProperty]
        public String Name { get; set; }

        [SerializableProperty]
        public String Value { get; set; }
    }

    #endregion

    #region Attribute

    /// <summary>
    /// Not the same type as Constructs.Attribute, which has Replace instead of Type. ItemConstruct
    /// in the DynamoDB constructs holds a list of this one.
    /// </summary>
    [SerializableClass]
    public class Attribute
    {
        [SerializableProperty]
        public String Type { get; set; }

        [SerializableProperty]
        public String Name { get; set; }

        [SerializableProperty]
        public string Value { get; set; }
    }

    #endregion
}
