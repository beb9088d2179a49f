/*
 * Adds a query text and a target data set to the Facebook authentication binder, loading and
 * saving them after the base settings.
 */
using System;

namespace BelveNex.Plugins.Network.Binders.Facebook
{
    public class QueryBinder : FacebookAuthenticationCtrlBinder
    {
        private const string ParamQuery = "QUERY";
        private const string ParamQueryDataset = "QUERYDATASET";

        private string _Query;
        public virtual string Query
        {
            get { return _Query; }
            set
            {
                _Query = value;
                RaisePropertyChanged("Query");
            }
        }

        private string _QueryDataset;
        public string QueryDataset
        {
            get { return _QueryDataset; }
            set
            {
                _QueryDataset = value;
                RaisePropertyChanged("QueryDataset");
            }
        }

        /// <summary>
        /// The base call first throws for a blank value whose name matches an authentication key;
        /// otherwise this class's own constants are searched, so a blank value with name "Query"
        /// throws with "QUERY".
        /// </summary>
        public override string RFilter(string value, string name)
        {
            base.RFilter(value, name);

            if (string.IsNullOrWhiteSpace(value))
            {
                string fName = string.Format("Param{0}", name);
                Type type = typeof(QueryBinder);
                System.Reflection.FieldInfo field = type.GetField(fName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                throw new MissingRequiredParameterException(field.GetValue(field.Name).ToString());
            }
            return value;
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            Query = p.GetString(ParamQuery);
            QueryDataset = p.GetString(ParamQueryDataset);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // The query is written even when it is empty or null, while QUERYDATASET is stored
            // only when set.
            p.Set(ParamQuery, Query);
            if (!string.IsNullOrEmpty(QueryDataset)) p.Set(ParamQueryDataset, QueryDataset);
        }
    }
}
