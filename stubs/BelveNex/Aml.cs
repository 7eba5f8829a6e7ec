// Stand-in for the BelveNex automation host (not rebuilt): one parsed AML element, and the context
// a task run gives each step. No expression language: values are used as written.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BelveNex.Core;
using BelveNex.Plugins;
using BelveNex.Plugins.Types;
using BelveNex.Utilities.UI;

namespace Aml.Engine
{
    /// <summary>
    /// One AML element such as &lt;AMAWSS3 ACTIVITY="put_object" BUCKETNAME="b1" /&gt;. Objects of
    /// [SerializableClass] types are child elements named after the class in upper case, with one
    /// attribute per [SerializableProperty], also in upper case.
    /// </summary>
    public class AmlParam
    {
        public AmlParam(string markup) : this(XElement.Parse(markup)) { }

        public AmlParam(XElement element)
        {
            Element = element;
        }

        public XElement Element { get; private set; }

        public string Markup
        {
            get { return Element.ToString(SaveOptions.DisableFormatting); }
        }

        public bool Has(string key)
        {
            return Element.Attribute(key) != null;
        }

        public string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public string GetString(string key, string defaultValue)
        {
            XAttribute attribute = Element.Attribute(key);
            return attribute == null ? defaultValue : attribute.Value;
        }

        /// <summary>True for "true", "yes" or "1" in any case; false when the key is absent.</summary>
        public bool GetBoolean(string key)
        {
            return ToBoolean(GetString(key, null));
        }

        public T GetEnum<T>(string key, bool strict) where T : struct, Enum
        {
            return GetEnum(key, default(T), strict);
        }

        /// <summary>
        /// The member whose markup parameter or name is the text; the default when the key is
        /// absent or, unless strict, when the text names no member (strict gives SyntaxException).
        /// </summary>
        public T GetEnum<T>(string key, T defaultValue, bool strict = false) where T : struct, Enum
        {
            string text = GetString(key, null);
            if (text == null) return defaultValue;
            foreach (T member in Enum.GetValues(typeof(T)))
            {
                if (string.Equals(member.GetParameter(), text, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(member.ToString(), text, StringComparison.OrdinalIgnoreCase))
                    return member;
            }
            if (strict) throw new SyntaxException(key);
            return defaultValue;
        }

        /// <summary>Writes the value as text (an enum as its markup parameter); null removes the key.</summary>
        public void Set(string key, object value)
        {
            Element.SetAttributeValue(key, ToText(value));
        }

        /// <summary>Like Set; with writeEmpty false an empty value removes the key instead.</summary>
        public void Set(string key, object value, bool writeEmpty)
        {
            string text = ToText(value);
            Element.SetAttributeValue(key, !writeEmpty && string.IsNullOrEmpty(text) ? null : text);
        }

        public IEnumerable<T> GetObjects<T>() where T : new()
        {
            List<T> objects = new List<T>();
            foreach (XElement child in Element.Elements(typeof(T).Name.ToUpperInvariant()))
            {
                T obj = new T();
                foreach (PropertyInfo property in SerializableProperties(typeof(T)))
                {
                    XAttribute attribute = child.Attribute(property.Name.ToUpperInvariant());
                    if (attribute != null) property.SetValue(obj, FromText(attribute.Value, property.PropertyType));
                }
                objects.Add(obj);
            }
            return objects;
        }

        public void AddObjects<T>(IEnumerable<T> objects)
        {
            foreach (T obj in objects)
            {
                XElement child = new XElement(typeof(T).Name.ToUpperInvariant());
                foreach (PropertyInfo property in SerializableProperties(typeof(T)))
                    child.SetAttributeValue(property.Name.ToUpperInvariant(), ToText(property.GetValue(obj)));
                Element.Add(child);
            }
        }

        public void RemoveObjects()
        {
            Element.RemoveNodes();
        }

        public override string ToString()
        {
            return Markup;
        }

        private static IEnumerable<PropertyInfo> SerializableProperties(Type type)
        {
            return type.GetProperties().Where(p => p.GetCustomAttribute<SerializablePropertyAttribute>() != null);
        }

        private static bool ToBoolean(string text)
        {
            return text != null && (text.Equals("true", StringComparison.OrdinalIgnoreCase)
                || text.Equals("yes", StringComparison.OrdinalIgnoreCase) || text == "1");
        }

        private static string ToText(object value)
        {
            if (value == null) return null;
            if (value is Enum) return ((Enum)value).GetParameter();
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static object FromText(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(bool)) return ToBoolean(text);
            if (type.IsEnum)
            {
                foreach (Enum member in Enum.GetValues(type))
                    if (string.Equals(member.GetParameter(), text, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(member.ToString(), text, StringComparison.OrdinalIgnoreCase))
                        return member;
                return Activator.CreateInstance(type);
            }
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace Aml.Engine.CAL
{
    public class ContextInfo
    {
        /// <summary>The action whose step is being loaded or run.</summary>
        public ActionInfo Action { get; set; }
    }

    /// <summary>What a step sees of its task run: sessions, variables and datasets by name.</summary>
    public interface IContext
    {
        ContextInfo Info { get; }

        string Encrypt(string value);
        string Decrypt(string value);
        bool IsEncrypted(string value);

        /// <summary>Connected client objects by session name.</summary>
        IDictionary<string, object> Sessions { get; }

        IDictionary<string, object> Variables { get; }
        IDictionary<string, DataSet> Datasets { get; }

        /// <summary>Sets a variable and records it as set by the running step.</summary>
        void SetVariable(string name, object value);

        /// <summary>Sets a dataset and records it as set by the running step.</summary>
        void SetDataset(string name, DataSet dataset);
    }
}
