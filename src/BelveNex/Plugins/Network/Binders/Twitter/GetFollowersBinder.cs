/*
 * Keeps a result dataset name and a list of Parameter objects for a Twitter control binder, and
 * moves them to and from an AmlParam. Load lets the base class read first, takes RESULTDATASET,
 * then appends each stored Parameter object to NameValueCollection. Save writes RESULTDATASET and
 * rebuilds the stored objects from the collection's named entries.
 */
using System;
using System.Collections.ObjectModel;
using BelveNex.Plugins.Network.Data;

namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class GetFollowersBinder : TwitterControlBinder
    {
        public const string PDataset = "RESULTDATASET";

        private string _Dataset;
        private ObservableCollection<Parameter> _NameValueCollection;
        public GetFollowersBinder()
        {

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
        /// Created lazily, so reads never return null. Setting null only leads to a fresh empty
        /// collection on the next read, and no change notification is raised.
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
            Dataset = p.GetString(PDataset);

            var parameters = p.GetObjects<Parameter>();
            // Entries are added to whatever the collection already holds; nothing is cleared here.
            foreach (Parameter parameter in parameters)
            {
                NameValueCollection.Add(parameter);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PDataset, Dataset);

            // Removing every stored object first makes the saved list match the collection, apart
            // from unnamed entries.
            p.RemoveObjects();

            if (NameValueCollection.Count > 0)
            {
                foreach (var item in NameValueCollection)
                {
                    //only save items with a Key value set
                    if (!String.IsNullOrEmpty(item.Name))
                    {
                        p.AddObject<Parameter>(item);
                    }
                }
            }
        }
    }
}
