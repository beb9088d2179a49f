/*
 * Keeps a TimelineType, a result dataset name and a list of Parameter objects for a Twitter
 * control binder, and moves them between properties and an AmlParam. Load reads TYPE and
 * RESULTDATASET after the base class, then appends each stored Parameter object to
 * NameValueCollection. Save writes both keys, removes all stored objects and adds back the
 * collection entries that have a name. RDataset is the accessor that demands a dataset name.
 */
using System;
using System.Collections.ObjectModel;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Data;

namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class GetTimelineBinder : TwitterControlBinder
    {
        public const string PType = "TYPE";
        public const string PDataset = "RESULTDATASET";

        private TimelineType _Type;
        private string _Dataset;
        private ObservableCollection<Parameter> _NameValueCollection;

        public GetTimelineBinder()
        {

        }

        public TimelineType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
                RaisePropertyChanged("Type");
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
        /// Lazily created, so it never reads as null. A null assignment leads to a new empty
        /// collection on the next read, and the setter raises no change notification.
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
            // Home is passed as the default argument for the TYPE key.
            Type = p.GetEnum(PType, TimelineType.Home);
            Dataset = p.GetString(PDataset);

            var parameters = p.GetObjects<Parameter>();
            foreach (Parameter parameter in parameters)
            {
                NameValueCollection.Add(parameter);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PType, Type, false);
            p.Set(PDataset, Dataset);

            // Clearing before adding keeps the stored objects equal to the current collection, so
            // removed entries are not kept.
            p.RemoveObjects();

            if (NameValueCollection.Count > 0)
            {
                foreach (var item in NameValueCollection)
                {
                    //only save items with a Key value set
                    if (!String.IsNullOrEmpty(item.Name))
                    {
                        // Example: entries named "a", null and "b" store "a" and "b"; the unnamed
                        // one is dropped.
                        p.AddObject<Parameter>(item);
                    }
                }
            }
        }
    }
}
