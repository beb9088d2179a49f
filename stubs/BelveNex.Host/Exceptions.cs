// Stand-in for the BelveNex host SDK: the errors a step declares and raises.
using System;

namespace BelveNex.Plugins
{
    public class BelveNexException : Exception
    {
        public BelveNexException(string message) : base(message)
        {
        }
    }

    /// <summary>An error of an activity, with its numbered code.</summary>
    public class ActivityException : BelveNexException
    {
        public ActivityException(IConvertible code, string message) : base(message)
        {
            Code = code;
        }

        public ActivityException(IConvertible code, string format, params object[] args)
            : this(code, string.Format(format, args))
        {
        }

        public IConvertible Code { get; private set; }
    }

    public class MissingRequiredParameterException : BelveNexException
    {
        public MissingRequiredParameterException() : base("A required parameter is missing.")
        {
        }

        public MissingRequiredParameterException(string parameter)
            : base(string.Format("The required parameter {0} is missing.", parameter))
        {
        }
    }

    public class ActionNotSupportedException : BelveNexException
    {
        public ActionNotSupportedException() : base("The action is not supported.")
        {
        }
    }

    public class VariableNotFoundException : BelveNexException
    {
        public VariableNotFoundException() : base("A variable was not found.")
        {
        }
    }

    public class VariableUpdateException : BelveNexException
    {
        public VariableUpdateException() : base("A variable could not be updated.")
        {
        }
    }

    public class DatasetPopulationException : BelveNexException
    {
        public DatasetPopulationException() : base("A dataset could not be populated.")
        {
        }
    }
}

namespace BelveNex.Common
{
    public class EncryptionException : Exception
    {
        public EncryptionException(Exception inner) : base("The value could not be encrypted.", inner)
        {
        }
    }

    public class DecryptionException : Exception
    {
        public DecryptionException(Exception inner) : base("The value could not be decrypted.", inner)
        {
        }
    }
}
