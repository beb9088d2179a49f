// Stand-in for the BelveNex host SDK: a step's parameters. A step line is one element,
// <TAG KEY="value" ...>, whose attributes are the parameters and whose child elements are
// the objects of a list (one element per object, named by its class, one attribute per
// [SerializableProperty]).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BelveNex.Utilities;

namespace BelveNex.Plugins
{
    public class AmlParam
    {
        public AmlParam(string tag)
        {
            Element = new XElement(tag);
        }

        public AmlParam(XElement element)
        {
            Element = element;
        }

        public static AmlParam Parse(string line)
        {
            return new AmlParam(XElement.Parse(line));
        }

        public XElement Element { get; private set; }

        public string Tag { get { return Element.Name.LocalName; } }

        public override string ToString()
        {
            return Element.ToString(SaveOptions.DisableFormatting);
        }

        private XAttribute Find(string name)
        {
            return Element.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
        }

        public bool Has(string name)
        {
            return Find(name) != null;
        }

        public string GetString(string name)
        {
            return GetString(name, string.Empty);
        }

        public string GetString(string name, string defaultValue)
        {
            XAttribute a = Find(name);
            return a == null ? defaultValue : a.Value;
        }

        public bool GetBoolean(string name)
        {
            return GetBoolean(name, false);
        }

        public bool GetBoolean(string name, bool defaultValue)
        {
            string value = GetString(name, null);
            if (string.IsNullOrEmpty(value))
                return defaultValue;
            value = value.Trim().ToLowerInvariant();
            return value == "true" || value == "yes" || value == "1";
        }

        public T GetEnum<T>(string name, T defaultValue)
        {
            return GetEnum(name, defaultValue, true);
        }

        /// <summary>Reads an enum by the Parameter of its EnumMarkup (or its member name).</summary>
        public T GetEnum<T>(string name, T defaultValue, bool ignoreCase)
        {
            string value = GetString(name, null);
            if (string.IsNullOrEmpty(value))
                return defaultValue;
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (string.Equals(Markup(field), value, comparison))
                    return (T)field.GetValue(null);
            }
            return defaultValue;
        }

        /// <summary>Writes a value; null removes the key.</summary>
        public void Set(string name, object value)
        {
            XAttribute a = Find(name);
            if (a != null)
                a.Remove();
            if (value != null)
                Element.Add(new XAttribute(name, Markup(value)));
        }

        /// <summary>
        /// Writes a value unless it is what Load assumes without it: a bool equal to defaultValue,
        /// or an empty text.
        /// </summary>
        public void Set(string name, object value, bool defaultValue)
        {
            bool isDefault = value is bool ? (bool)value == defaultValue : string.IsNullOrEmpty(Markup(value));
            Set(name, isDefault ? null : value);
        }

        public IEnumerable<T> GetObjects<T>() where T : new()
        {
            foreach (XElement e in Element.Elements(typeof(T).Name))
            {
                T item = new T();
                foreach (PropertyInfo property in SerializedProperties(typeof(T)))
                {
                    XAttribute a = e.Attribute(property.Name);
                    if (a != null)
                        property.SetValue(item, Convert.ChangeType(a.Value, property.PropertyType, CultureInfo.InvariantCulture), null);
                }
                yield return item;
            }
        }

        public void AddObject<T>(T item)
        {
            XElement e = new XElement(item.GetType().Name);
            foreach (PropertyInfo property in SerializedProperties(item.GetType()))
            {
                object value = property.GetValue(item, null);
                if (value != null)
                    e.Add(new XAttribute(property.Name, Markup(value)));
            }
            Element.Add(e);
        }

        public void AddObjects<T>(IEnumerable<T> items)
        {
            foreach (T item in items)
                AddObject(item);
        }

        public void RemoveObjects()
        {
            Element.Elements().Remove();
        }

        public void RemoveObjects(Type type)
        {
            Element.Elements(type.Name).Remove();
        }

        private static IEnumerable<PropertyInfo> SerializedProperties(Type type)
        {
            return type.GetProperties().Where(p => p.IsDefined(typeof(SerializablePropertyAttribute), true));
        }

        private static string Markup(FieldInfo field)
        {
            var markup = (EnumMarkupAttribute)Attribute.GetCustomAttribute(field, typeof(EnumMarkupAttribute));
            return markup != null && markup.Parameter != null ? markup.Parameter : field.Name;
        }

        private static string Markup(object value)
        {
            if (value == null)
                return null;
            if (value is Enum)
            {
                FieldInfo field = value.GetType().GetField(value.ToString());
                return field == null ? value.ToString() : Markup(field);
            }
            if (value is bool)
                return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}

namespace BelveNex.Utilities
{
    /// <summary>Marks a class whose objects a step stores in its lists.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SerializableClassAttribute : Attribute
    {
    }

    /// <summary>Marks a property that is stored with its object.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SerializablePropertyAttribute : Attribute
    {
    }
}
