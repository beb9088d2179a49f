// Stand-in for the BelveNex host SDK: the attributes by which the host finds a plug-in's
// actions, activities and enum markup.
using System;

namespace BelveNex.Plugins
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionAttribute : Attribute
    {
        public string Tag { get; set; }
        public Type DefaultActivity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionMetadataAttribute : Attribute
    {
        public Type ResourceClass { get; set; }
        public string TitleResource { get; set; }
        public string DescriptionResource { get; set; }
        public string KeywordsResource { get; set; }
        public int HelpId { get; set; }
        public string LicenseId { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Id { get; set; }
        public Type BelongsTo { get; set; }
        public Type BinderType { get; set; }
        public string DefaultAttribute { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityMetadataAttribute : Attribute
    {
        public Type ResourceClass { get; set; }
        public string LabelResource { get; set; }
        public string TitleResource { get; set; }
        public string KeywordsResource { get; set; }
        public string CategoryResource { get; set; }
        public int HelpId { get; set; }
        public bool CreatesSession { get; set; }
        public ActivityTrait Traits { get; set; }
    }

    [Flags]
    public enum ActivityTrait
    {
        None = 0,
        CreatesSession = 1,
    }

    /// <summary>
    /// Marks an activity that old step lines reach: lines tagged ActionTag (the action's own tag
    /// when unset), whose Selector attribute holds the activity's Id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LegacyActivityAttribute : Attribute
    {
        public string ActionTag { get; set; }
        public string Selector { get; set; }
    }

    /// <summary>The value an enum member is stored as in a step, and its label.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumMarkupAttribute : Attribute
    {
        public Type ResourceClass { get; set; }
        public string Parameter { get; set; }
        public string LabelResource { get; set; }
    }

    public static class EnumLabels
    {
        /// <summary>The label of an enum member: its LabelResource text, else its member name.</summary>
        public static string GetLabel(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var markup = field == null ? null : (EnumMarkupAttribute)Attribute.GetCustomAttribute(field, typeof(EnumMarkupAttribute));
            if (markup == null || markup.LabelResource == null)
                return value.ToString();
            return ResourceLookup.GetString(markup.ResourceClass, markup.LabelResource);
        }
    }
}
