// Stand-in for the BelveNex automation host (not rebuilt): the host's part of a task run. It finds
// each line's action and activity, loads the binder, describes and runs the step, and reports it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Aml.Engine;
using Aml.Engine.CAL;
using BelveNex.Core;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins
{
    /// <summary>The state of one task run: sessions, variables and datasets by name.</summary>
    public class TaskContext : IContext
    {
        private const string Marker = "enc:";

        public TaskContext()
        {
            Info = new ContextInfo();
            Sessions = new Dictionary<string, object>();
            Variables = new Dictionary<string, object>();
            Datasets = new Dictionary<string, DataSet>();
            Changes = new List<string>();
        }

        public ContextInfo Info { get; private set; }
        public IDictionary<string, object> Sessions { get; private set; }
        public IDictionary<string, object> Variables { get; private set; }
        public IDictionary<string, DataSet> Datasets { get; private set; }

        /// <summary>What the running step has set, one line each.</summary>
        public List<string> Changes { get; private set; }

        /// <summary>A plain reversible marker encoding (base64 behind a marker); no cipher.</summary>
        public string Encrypt(string value)
        {
            if (value == null) return null;
            return Marker + Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        public string Decrypt(string value)
        {
            if (!IsEncrypted(value)) return value;
            return Encoding.UTF8.GetString(Convert.FromBase64String(value.Substring(Marker.Length)));
        }

        public bool IsEncrypted(string value)
        {
            return value != null && value.StartsWith(Marker, StringComparison.Ordinal);
        }

        public void SetVariable(string name, object value)
        {
            Variables[name] = value;
            Changes.Add("variable " + name + " = " + value);
        }

        public void SetDataset(string name, DataSet dataset)
        {
            Datasets[name] = dataset;
            Changes.Add("dataset " + name + " = " + dataset);
        }
    }

    /// <summary>What one step did: its description, what it set, or its error.</summary>
    public class StepReport
    {
        public string Line { get; set; }
        public string Activity { get; set; }
        public string Description { get; set; }
        public List<string> Set { get; set; }
        public BelveNexException Error { get; set; }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            text.Append(Activity).Append(": ").Append(Description);
            foreach (string change in Set) text.AppendLine().Append("  set ").Append(change);
            if (Error != null) text.AppendLine().Append("  error ").Append(Error.Code).Append(": ").Append(Error.Message);
            return text.ToString();
        }
    }

    /// <summary>Runs AML lines against one plugin assembly, in one task context.</summary>
    public class TaskRunner
    {
        private readonly Dictionary<string, Type> actions = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Type> activities;

        public TaskRunner(Assembly plugin)
        {
            Types = plugin.GetTypes();
            foreach (Type type in Types.Where(t => t.GetCustomAttribute<ActionAttribute>() != null))
                actions[type.GetCustomAttribute<ActionAttribute>().Tag] = type;
            activities = Types.Where(t => t.GetCustomAttribute<ActivityAttribute>() != null).ToList();
            Context = new TaskContext();
        }

        public Type[] Types { get; private set; }

        public TaskContext Context { get; private set; }

        /// <summary>The action classes by tag.</summary>
        public IDictionary<string, Type> Actions
        {
            get { return actions; }
        }

        /// <summary>Splits a task file's text into its AML elements.</summary>
        public static List<string> ReadLines(string text)
        {
            return XElement.Parse("<TASK>" + text + "</TASK>").Elements()
                .Select(e => e.ToString(SaveOptions.DisableFormatting)).ToList();
        }

        public List<StepReport> Run(IEnumerable<string> lines)
        {
            return lines.Select(line => RunLine(line)).ToList();
        }

        /// <summary>Loads, describes and runs one step; the step's error goes into the report.</summary>
        public StepReport RunLine(string line)
        {
            StepReport report = new StepReport { Line = line, Set = new List<string>() };
            Context.Changes.Clear();
            try
            {
                ActivityInfo activity;
                GenericBinder binder = Load(line, out activity);
                report.Activity = activity.GetType().GetCustomAttribute<ActivityAttribute>().Id;
                report.Description = Describe(activity, binder);
                activity.Execute(new ExecuteStepArgs { Binder = binder, Context = Context });
            }
            catch (BelveNexException e)
            {
                report.Error = e;
            }
            catch (Exception e)
            {
                // Any other failure of the step is reported under the name of its type.
                report.Error = new BelveNexException(e.GetType().Name, e.Message);
            }
            report.Set.AddRange(Context.Changes);
            return report;
        }

        /// <summary>Finds the line's action and activity and loads the step's binder from the line.</summary>
        public GenericBinder Load(string line, out ActivityInfo activity)
        {
            AmlParam p = Parse(line, out Type actionType);
            string id = p.GetString("ACTIVITY");
            Type activityType = activities.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>().BelongsTo == actionType
                && string.Equals(t.GetCustomAttribute<ActivityAttribute>().Id, id, StringComparison.OrdinalIgnoreCase));
            if (activityType == null && string.IsNullOrEmpty(id))
                activityType = actionType.GetCustomAttribute<ActionAttribute>().DefaultActivity;
            if (activityType == null) throw new ActionNotSupportedException(id);

            activity = (ActivityInfo)Activator.CreateInstance(activityType);
            GenericBinder binder = (GenericBinder)Activator.CreateInstance(activityType.GetCustomAttribute<ActivityAttribute>().BinderType);
            binder.Load(p, Context);
            return binder;
        }

        public string Describe(ActivityInfo activity, GenericBinder binder)
        {
            StringBuilder builder = new StringBuilder();
            activity.DescribeStep(new DescribeStepArgs { Binder = binder, Builder = builder, Context = Context });
            return builder.ToString();
        }

        /// <summary>Applies the action's UpgradeAML and ParameterMap to a line, and parses it.</summary>
        public AmlParam Parse(string line, out Type actionType)
        {
            string tag = XElement.Parse(line).Name.LocalName;
            if (!actions.TryGetValue(tag, out actionType)) throw new ActionNotSupportedException(tag);
            ActionInfo action = (ActionInfo)Activator.CreateInstance(actionType);
            Context.Info.Action = action;

            string upgraded = action.UpgradeAML(line, 1, 0, 0);
            if (!string.IsNullOrEmpty(upgraded)) line = upgraded;

            XElement element = XElement.Parse(line);
            foreach (ParameterMapAttribute map in actionType.GetCustomAttributes<ParameterMapAttribute>())
            {
                XAttribute from = element.Attribute(map.From);
                if (from == null) continue;
                from.Remove();
                if (element.Attribute(map.To) == null) element.SetAttributeValue(map.To, from.Value);
            }
            return new AmlParam(element);
        }
    }
}
