/*
 * Keeps a DirectMessageType, a result dataset name and a list of Parameter objects for a Twitter
 * control binder, and moves them between these properties and an AmlParam. Load reads TYPE and
 * RESULTDATASET after the base class, then appends each stored Parameter object to
 * NameValueCollection. Save writes the two keys and replaces all stored objects with the named
 * entries of the collection. RDataset is the accessor that requires a dataset name.
 */
using System;
using System.Collections.ObjectModel;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Data;

namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class GetDirectMessagesBinder : TwitterControlBinder
    {
        public const string PType = "TYPE";
        public const string PDataset = "RESULTDATASET";

        private DirectMessageType _MessageType;
        private string _Dataset;
        /// <summary>
        /// The NameValueCollection getter creates this field lazily, so it stays null until the
        /// property is first read.
        /// </summary>
        private ObservableCollection<Parameter> _NameValueCollection;

        public GetDirectMessagesBinder()
        {

        }

        public DirectMessageType MessageType
        {
            get
            {
                return _MessageType;
            }
            set
            {
                _MessageType = value;
                RaisePropertyChanged("MessageType");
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
        /// Never returns null. A null field, including one set to null through the setter, is
        /// replaced by a new empty collection on the next read. The setter raises no change
        /// notification.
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
            // Sent is given as the default argument for the TYPE key.
            MessageType = p.GetEnum(PType, DirectMessageType.Sent);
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
            p.Set(PType, MessageType, false);
            p.Set(PDataset, Dataset);

            // Clearing first keeps objects from an earlier Save from lingering, so only what the
            // collection holds now is stored.
            p.RemoveObjects();

            if (NameValueCollection.Count > 0)
            {
                foreach (var item in NameValueCollection)
                {
                    //only save items with a Key value set
                    if (!String.IsNullOrEmpty(item.Name))
                    {
                        // Example: entries named "a", "" and null save only "a". The other two are
                        // dropped and will not reappear on the next Load.
                        p.AddObject<Parameter>(item);
                    }
                }
            }
        }
    }
}
