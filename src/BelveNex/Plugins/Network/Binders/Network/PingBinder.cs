/*
 * Binds the settings of a ping action: the target host, a timeout with its unit, and the names of
 * variables that receive the result and the IP address. Load fills defaults for absent values.
 * Save always writes the host but omits the timeout, unit and variable names when they equal the
 * defaults or are empty, so a round trip restores the same values.
 */
#region using

using System;
using BelveNex.Common;
using BelveNex.Plugins.Network.Actions;
#endregion using

namespace BelveNex.Plugins.Network.Binders.Network
{
    public class PingBinder : GenericBinder
    {
        #region variables

        /// <summary>
        /// Public keys so other code can read these parameters; RFilter also finds them by the text
        /// after Param, for example Host for HOST.
        /// </summary>
        public const string ParamHost = "HOST";
        public const string ParamTimeOut = "TIMEOUT";
        public const string ParamMeasure = "MEASURE";

        public const string ParamResultVariables = "RESULTVARIABLE";
        public const string ParamIpAddressVariable = "IPADDRESSVARIABLE";

        /// <summary>
        /// Timeout used when TIMEOUT is absent. Save compares it as text, so a value such as 010 is
        /// still stored.
        /// </summary>
        public const string Default_TimeToWait = "10";

        private string _Host;
        private string _Timeout;
        private Measure _Measure;

        private string _ResultVariable;
        private string _IPAddressVariable;
        #endregion

        #region Properties

        public string Host
        {
            get { return _Host; }
            set { _Host = value; RaisePropertyChanged("Host"); }
        }

        public string Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; RaisePropertyChanged("Timeout"); }
        }

        public Measure Measure
        {
            get { return _Measure; }
            set { _Measure = value; RaisePropertyChanged("Measure"); }
        }

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set { _ResultVariable = value; RaisePropertyChanged("ResultVariable"); }
        }

        public string IPAddressVariable
        {
            get { return _IPAddressVariable; }
            set { _IPAddressVariable = value; RaisePropertyChanged("IPAddressVariable"); }
        }
        #endregion

        /// <summary>
        /// Returns a non-blank value. A blank value throws with the matching constant's value, so
        /// name must be an exact suffix such as Host or TimeOut, since the reflection lookup is
        /// case-sensitive.
        /// </summary>
        public string RFilter(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                string param = string.Format("Param{0}", name);
                Type type = typeof(PingBinder);
                var field = type.GetField(param,
                        System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public |
                        System.Reflection.BindingFlags.NonPublic);

                throw new MissingRequiredParameterException(field.GetValue(field.Name).ToString());
            }
            return value;
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            Host = p.GetString(ParamHost);
            
            Timeout = p.GetString(ParamTimeOut, Default_TimeToWait);
            // Measure defaults to seconds, matching Save, which skips MEASURE for that unit.
            Measure = p.GetEnum<Measure>(ParamMeasure, Actions.Measure.Seconds, false);
            ResultVariable = p.GetString(ParamResultVariables);
            IPAddressVariable = p.GetString(ParamIpAddressVariable);
        }
        
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(ParamHost, Host);
            
            // Default and empty timeouts are skipped, and Load turns a missing TIMEOUT back into
            // 10.
            if (Timeout != Default_TimeToWait && !String.IsNullOrEmpty(Timeout))
                p.Set(ParamTimeOut, Timeout, false);
            
            if (Measure != Actions.Measure.Seconds)
                p.Set(ParamMeasure, Measure);

            if (!string.IsNullOrEmpty(ResultVariable))
                p.Set(ParamResultVariables, ResultVariable);
            if (!string.IsNullOrEmpty(IPAddressVariable))
                p.Set(ParamIpAddressVariable, IPAddressVariable);
        }
    }
}
