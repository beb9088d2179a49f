/*
 * Holds a query string, a result dataset name and a list of Parameter objects for a Twitter
 * control binder, and copies them to and from an AmlParam. Load lets the base class read first,
 * takes QUERY and RESULTDATASET, then appends each stored Parameter object to NameValueCollection.
 * Save writes both keys, removes all stored objects and re-adds the named collection entries.
 * RQuery and RDataset are the checked accessors for the two required values.
 */
using System;
using System.Collections.ObjectModel;
using BelveNex.Plugins.Network.Data;

namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class SearchBinder : TwitterControlBinder
    {
        public const string PQuery = "QUERY";
        public const string PDataset = "RESULTDATASET";

        private string _Query;
        private string _Dataset;
        private ObservableCollection<Parameter> _NameValueCollection;
        public SearchBinder()
        {

        }

        public string Query
        {
            get
            {
                return _Query;
            }
            set
            {
                _Query = value;
                RaisePropertyChanged("Query");
            }
        }

        public string Dataset
        {
            get
            {
                return _Dataset;
            }
            set
            {
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        /// <summary>
        /// Never returns null because the getter creates an empty collection when the field is
        /// null, even after null was assigned. No change notification is raised.
        /// </summary>
        public ObservableCollection<Parameter> NameValueCollection
        {
            get
            {
                if (_NameValueCollection == null) _NameValueCollection = new ObservableCollection<Parameter>();
                return _NameValueCollection;
            }
            set { if (value != _NameValueCollection) _NameValueCollection = value; }
        }

        /// <summary>
        /// Throws MissingRequiredParameterException naming QUERY when Query is null. An empty query
        /// is returned without complaint.
        /// </summary>
        public string RQuery
        {
            get
            {
                if (Query == null) throw new MissingRequiredParameterException(PQuery);
                return Query;
            }
        }

        /// <summary>
        /// Throws MissingRequiredParameterException naming RESULTDATASET when Dataset is null.
        /// </summary>
        public string RDataset
        {
            get
            {
                if (Dataset == null) throw new MissingRequiredParameterException(PDataset);
                return Dataset;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            Query = p.GetString(PQuery);
            Dataset = p.GetString(PDataset);

            var parameters = p.GetObjects<Parameter>();
            // Parameters are appended, so anything already in the collection stays.
            foreach (Parameter parameter in parameters)
            {
                NameValueCollection.Add(parameter);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PQuery, Query, false);
            p.Set(PDataset, Dataset, false);

            // Clears the stored objects so the saved list reflects only the collection as it is
            // now.
            p.RemoveObjects();

            if (NameValueCollection.Count > 0)
            {
                foreach (var item in NameValueCollection)
                {
                    //only save items with a Key value set
                    if (!String.IsNullOrEmpty(item.Name))
                    {
                        // Example: entries named "lang", "" and "count" save "lang" and "count";
                        // the empty-named one is discarded.
                        p.AddObject<Parameter>(item);
                    }
                }
            }
        }
    }
}
