/*
 * Checks that every resource name given by the plugin types' action, activity and enum-field
 * metadata attributes resolves to a string in its resource class. Failures are collected rather
 * than asserted one by one, so a single run lists every gap.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using BelveNex.Plugins;
using StepHost;
using Xunit;

namespace Network.Tests
{
    public class ResourceTests
    {
        private static string Text(Type resourceClass, string name)
        {
            // Resource classes expose a static ResourceManager property, read here by reflection;
            // GetString returns null for a name the resources lack.
            var manager = (ResourceManager)resourceClass.GetProperty("ResourceManager").GetValue(null, null);
            return manager.GetString(name);
        }

        [Fact]
        public void EveryResourceThatAnAttributeNamesHasAText()
        {
            var missing = Host.PluginTypes.SelectMany(t =>
            {
                var names = new (Type, string)[0].AsEnumerable();
                var action = t.GetCustomAttribute<ActionMetadataAttribute>();
                if (action != null)
                    names = new[] { action.TitleResource, action.DescriptionResource, action.KeywordsResource }.Select(n => (action.ResourceClass, n));
                var activity = t.GetCustomAttribute<ActivityMetadataAttribute>();
                if (activity != null)
                    names = new[] { activity.LabelResource, activity.TitleResource, activity.KeywordsResource, activity.CategoryResource }
                        .Where(n => n != null).Select(n => (activity.ResourceClass, n));
                if (t.IsEnum)
                    names = t.GetFields().Select(f => f.GetCustomAttribute<EnumMarkupAttribute>())
                        .Where(m => m != null && m.LabelResource != null).Select(m => (m.ResourceClass, m.LabelResource));
                // Each missing text is reported as the type name followed by the resource name.
                return names.Where(n => Text(n.Item1, n.Item2) == null).Select(n => t.Name + ": " + n.Item2);
            }).ToList();
            Assert.Empty(missing);
        }
    }
}
