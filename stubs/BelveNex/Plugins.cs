// Stand-in for the BelveNex automation host (not rebuilt): the base classes a plugin derives from,
// the binders' base, the host's exceptions and the dataset type.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using Aml.Engine;
using Aml.Engine.CAL;

namespace BelveNex.Plugins
{
    public abstract class PluginInfo
    {
        public virtual string Group
        {
            get { return string.Empty; }
        }
    }

    /// <summary>An action: a tag such as amawss3 and the activities that belong to it.</summary>
    public abstract class ActionInfo
    {
        public virtual string CryptPassphrase
        {
            get { return string.Empty; }
        }

        public virtual void DeclareExceptions(IList<BelveNexException> exceptions)
        {
        }

        protected virtual Type[] GetActivityOrder()
        {
            return Type.EmptyTypes;
        }

        /// <summary>The activity types in the order the action lists them.</summary>
        public Type[] ActivityOrder
        {
            get { return GetActivityOrder(); }
        }

        /// <summary>Rewrites an old line; an empty result means the line needs no upgrade.</summary>
        public virtual string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
        {
            return strTagline;
        }

        public virtual string GetSessionName(AmlParam p)
        {
            return p.GetString("SESSION");
        }

        public virtual void SetSessionName(AmlParam p, string sessionName)
        {
            p.Set("SESSION", sessionName);
        }
    }

    public class DescribeStepArgs
    {
        public GenericBinder Binder { get; set; }
        public StringBuilder Builder { get; set; }
        public IContext Context { get; set; }
    }

    public class ExecuteStepArgs
    {
        public GenericBinder Binder { get; set; }
        public IContext Context { get; set; }
    }

    /// <summary>One activity (step kind) of an action.</summary>
    public abstract class ActivityInfo
    {
        public virtual void DescribeStep(DescribeStepArgs args)
        {
        }

        public virtual void Execute(ExecuteStepArgs args)
        {
            throw new ActionNotSupportedException();
        }

        /// <summary>The step's description made from its line alone; null where the activity has none.</summary>
        public virtual string GetStepDescription(AmlParam p)
        {
            return null;
        }

        protected string GetSessionName(AmlParam p)
        {
            return p.GetString("SESSION");
        }
    }

    /// <summary>Base of every binder: the values of one step, loaded from and saved to its line.</summary>
    public class GenericBinder : INotifyPropertyChanged
    {
        private string _SessionName;

        public event PropertyChangedEventHandler PropertyChanged;

        public string SessionName
        {
            get { return _SessionName; }
            set
            {
                _SessionName = value;
                RaisePropertyChanged("SessionName");
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Load(AmlParam p, IContext context)
        {
        }

        public virtual void Save(AmlParam p, IContext context)
        {
        }

        /// <summary>The value as a number: MissingRequiredParameter when empty, Syntax when not a number.</summary>
        public static int GetInt(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(value)) throw new MissingRequiredParameterException(key);
            int result;
            if (!int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                throw new SyntaxException(key);
            return result;
        }

        /// <summary>The value itself: MissingRequiredParameter when empty.</summary>
        public static string GetString(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(value)) throw new MissingRequiredParameterException(key);
            return value;
        }
    }

    /// <summary>A date and time as written in the step.</summary>
    public class DateTimeBinder
    {
        public string DateTimeExpression { get; set; }

        public DateTime Value
        {
            get
            {
                DateTime result;
                if (!DateTime.TryParse(DateTimeExpression, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                    throw new SyntaxException(DateTimeExpression);
                return result;
            }
        }
    }

    /// <summary>A filter on file attributes as written in the step.</summary>
    public class FileAttributesBinder
    {
        public string AttributeFilter { get; set; }
    }

    /// <summary>Base of the errors a step reports: a code and a message.</summary>
    public class BelveNexException : Exception
    {
        public BelveNexException(string code, string message) : base(message)
        {
            Code = code;
        }

        public string Code { get; private set; }
    }

    /// <summary>An error of the plugin's own, named by a member of its error enum.</summary>
    public class ActivityException : BelveNexException
    {
        public ActivityException(Enum error, string message) : base(error.ToString(), message)
        {
            Error = error;
        }

        public Enum Error { get; private set; }
    }

    public class MissingRequiredParameterException : BelveNexException
    {
        public MissingRequiredParameterException() : this(null) { }
        public MissingRequiredParameterException(string parameter)
            : base("MissingRequiredParameter", "A required parameter is missing: " + parameter) { }
    }

    public class ActionNotSupportedException : BelveNexException
    {
        public ActionNotSupportedException() : this(null) { }
        public ActionNotSupportedException(string activity)
            : base("ActionNotSupported", "The activity is not supported: " + activity) { }
    }

    public class VariableNotFoundException : BelveNexException
    {
        public VariableNotFoundException() : this(null) { }
        public VariableNotFoundException(string variable)
            : base("VariableNotFound", "The variable does not exist: " + variable) { }
    }

    public class VariableUpdateException : BelveNexException
    {
        public VariableUpdateException() : this(null) { }
        public VariableUpdateException(string variable)
            : base("VariableUpdate", "The variable could not be updated: " + variable) { }
    }

    public class SessionInUseException : BelveNexException
    {
        public SessionInUseException() : this(null) { }
        public SessionInUseException(string session)
            : base("SessionInUse", "A session of this name is already open: " + session) { }
    }

    public class SessionNotFoundException : BelveNexException
    {
        public SessionNotFoundException() : this(null) { }
        public SessionNotFoundException(string session)
            : base("SessionNotFound", "No session of this name is open: " + session) { }
    }

    public class DatasetPopulationException : BelveNexException
    {
        public DatasetPopulationException() : this(null) { }
        public DatasetPopulationException(string dataset)
            : base("DatasetPopulation", "The dataset could not be populated: " + dataset) { }
    }

    public class SyntaxException : BelveNexException
    {
        public SyntaxException() : this(null) { }
        public SyntaxException(string text)
            : base("Syntax", "The value could not be read: " + text) { }
    }
}

namespace BelveNex.Plugins.Types
{
    /// <summary>A table of results: named columns and rows of values.</summary>
    public class DataSet
    {
        public DataSet(params string[] columns)
        {
            Columns = new List<string>(columns);
            Rows = new List<object[]>();
        }

        public List<string> Columns { get; private set; }

        public List<object[]> Rows { get; private set; }

        public object[] CreateRow(params object[] values)
        {
            return values;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder(string.Join(", ", Columns));
            foreach (object[] row in Rows)
                text.Append(" | ").Append(string.Join(", ", row));
            return text.ToString();
        }
    }
}
