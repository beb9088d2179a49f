// The example host: plays the host's part for one step line of the Network plug-in. It finds
// the action by the line's tag (or an old tag through LegacyActivity), upgrades the line, creates
// the activity and its binder, loads the step, and prints the plug-in's group, the titles, the
// step sentence, the declared errors and the step saved again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BelveNex.Core;
using BelveNex.Plugins;
using BelveNex.Plugins.Network;

namespace StepHost
{
    /// <summary>One step as the host holds it.</summary>
    public class Step
    {
        public ActionInfo Action;
        public ActivityInfo Activity;
        public GenericBinder Binder;
        public HostContext Context;
        public string Tag;
        public string Id;
    }

    public static class Host
    {
        /// <summary>The version a line is taken to be saved by when none is given.</summary>
        public static readonly Version Current = new Version(10, 0, 0);

        public static Type[] PluginTypes = typeof(NetworkPlugin).Assembly.GetTypes();

        /// <summary>The plug-in's start, created as the host does from its PluginInfo type.</summary>
        public static PluginInfo Plugin = (PluginInfo)Create(PluginTypes.First(t => typeof(PluginInfo).IsAssignableFrom(t) && !t.IsAbstract));

        private static T Attr<T>(Type type) where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(type, typeof(T));
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static object Create(Type type)
        {
            try
            {
                return Activator.CreateInstance(type);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Loads a step line as the host does.</summary>
        public static Step Open(string line, Version savedBy = null)
        {
            AmlParam p = AmlParam.Parse(line);
            Type actionType = PluginTypes.FirstOrDefault(t => Attr<ActionAttribute>(t) != null && Same(Attr<ActionAttribute>(t).Tag, p.Tag));
            if (actionType == null)
            {
                Type legacy = PluginTypes.FirstOrDefault(t => Attr<LegacyActivityAttribute>(t) != null && Same(Attr<LegacyActivityAttribute>(t).ActionTag, p.Tag));
                if (legacy == null)
                    throw new InvalidOperationException(string.Format("No action or old step is known by the tag \"{0}\".", p.Tag));
                actionType = Attr<ActivityAttribute>(legacy).BelongsTo;
            }

            ActionInfo action = (ActionInfo)Create(actionType);
            Version v = savedBy ?? Current;
            string upgraded = action.UpgradeAML(line, v.Major, v.Minor, Math.Max(v.Build, 0));
            if (!string.IsNullOrEmpty(upgraded))
                p = AmlParam.Parse(upgraded);
            return Load(action, FindActivity(action, actionType, p), p);
        }

        /// <summary>Creates the activity and its binder for an action and loads the step into them.</summary>
        public static Step Load(ActionInfo action, Type activityType, AmlParam p)
        {
            var step = new Step { Action = action, Tag = Attr<ActionAttribute>(Attr<ActivityAttribute>(activityType).BelongsTo).Tag };
            step.Id = Attr<ActivityAttribute>(activityType).Id;
            step.Activity = (ActivityInfo)Create(activityType);
            step.Binder = (GenericBinder)Create(Attr<ActivityAttribute>(activityType).BinderType);
            step.Context = new HostContext(step.Action, step.Activity);
            step.Binder.Load(p, step.Context);
            return step;
        }

        private static Type FindActivity(ActionInfo action, Type actionType, AmlParam p)
        {
            string tag = Attr<ActionAttribute>(actionType).Tag;
            List<Type> activities = action.ActivityOrder
                .Concat(PluginTypes.Where(t => Attr<ActivityAttribute>(t) != null && Attr<ActivityAttribute>(t).BelongsTo == actionType))
                .Distinct().ToList();
            if (Same(p.Tag, tag) && p.Has("ACTIVITY"))
            {
                Type found = activities.FirstOrDefault(t => Same(Attr<ActivityAttribute>(t).Id, p.GetString("ACTIVITY")));
                if (found == null)
                    throw new InvalidOperationException(string.Format("The action \"{0}\" has no activity \"{1}\".", tag, p.GetString("ACTIVITY")));
                return found;
            }

            // An old line: its tag and the value of the selector attribute name the activity.
            List<Type> legacy = activities.Where(t => Attr<LegacyActivityAttribute>(t) != null
                && Same(Attr<LegacyActivityAttribute>(t).ActionTag ?? tag, p.Tag)).ToList();
            Type selected = legacy.FirstOrDefault(t => Attr<LegacyActivityAttribute>(t).Selector != null
                && Same(p.GetString(Attr<LegacyActivityAttribute>(t).Selector), Attr<ActivityAttribute>(t).Id));
            selected = selected ?? legacy.FirstOrDefault();
            if (selected == null && Same(p.Tag, tag))
                selected = Attr<ActionAttribute>(actionType).DefaultActivity;
            if (selected == null)
                throw new InvalidOperationException(string.Format("No activity of \"{0}\" takes the line {1}.", tag, p));
            return selected;
        }

        public static string Describe(Step step)
        {
            var args = new DescribeStepArgs(step.Binder);
            step.Activity.DescribeStep(args);
            return args.Builder.ToString();
        }

        public static IList<BelveNexException> Errors(Step step)
        {
            var errors = new List<BelveNexException>();
            step.Action.DeclareExceptions(errors);
            step.Activity.DeclareExceptions(errors);
            return errors;
        }

        public static string Save(Step step)
        {
            var p = new AmlParam(step.Tag.ToUpperInvariant());
            p.Set("ACTIVITY", step.Id);
            step.Binder.Save(p, step.Context);
            return p.ToString();
        }

        public static string Title(Type type)
        {
            var action = Attr<ActionMetadataAttribute>(type);
            if (action != null)
                return ResourceLookup.GetString(action.ResourceClass, action.TitleResource);
            var activity = Attr<ActivityMetadataAttribute>(type);
            return ResourceLookup.GetString(activity.ResourceClass, activity.TitleResource);
        }

        public static void Print(Step step, TextWriter output)
        {
            output.WriteLine("Plug-in:  {0}", Plugin.Group);
            output.WriteLine("Action:   {0} ({1})", Title(step.Action.GetType()), step.Tag);
            output.WriteLine("Activity: {0} ({1})", Title(step.Activity.GetType()), step.Id);
            output.WriteLine("Step:     {0}", Describe(step));
            output.WriteLine("Errors:");
            foreach (BelveNexException e in Errors(step))
            {
                var activityError = e as ActivityException;
                if (activityError != null)
                    output.WriteLine("  {0} {1}: {2}", Convert.ToInt32(activityError.Code), activityError.Code, e.Message);
                else
                    output.WriteLine("  {0}: {1}", e.GetType().Name, e.Message);
            }
            output.WriteLine("Saved:    {0}", Save(step));
        }

        public static int Main(string[] args)
        {
            Version version = null;
            string line = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--version" && i + 1 < args.Length)
                    version = new Version(args[++i]);
                else
                    line = args[i];
            }
            if (line == null)
            {
                Console.Error.WriteLine("usage: StepHost [--version MAJOR.MINOR.RELEASE] \"<TAG ACTIVITY=\\\"id\\\" KEY=\\\"value\\\" />\"");
                return 2;
            }
            try
            {
                Print(Open(line, version), Console.Out);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("error: {0}", e.Message);
                return 1;
            }
        }
    }
}
