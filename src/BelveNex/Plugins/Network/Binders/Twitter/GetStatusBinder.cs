/*
 * Holds an ID, a StatusTypes mode, a result variable name and a result dataset name for a Twitter
 * control binder, and transfers them to and from an AmlParam. Load lets the base class read first,
 * picks StatusType from whether the ID key is present, then reads RESULTVARIABLE and
 * RESULTDATASET. Save writes the same keys, writing ID only in Specific mode, so the mode is
 * restored on the next Load.
 */
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class GetStatusBinder : TwitterControlBinder
    {
        /// <summary>
        /// Shared by Load and Save. Both must use the same key names for saved settings to load
        /// back.
        /// </summary>
        public const string PId = "ID";
        public const string PVariable = "RESULTVARIABLE";
        public const string PDataset = "RESULTDATASET";

        private StatusTypes _StatusType;
        private string _Id;
        private string _Variable;
        private string _Dataset;

        public GetStatusBinder()
        {

        }

        public StatusTypes StatusType
        {
            get
            {
                return _StatusType;
            }
            set
            {
                _StatusType = value;
                RaisePropertyChanged("StatusType");
            }
        }

        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
                RaisePropertyChanged("Id");
            }
        }

        public string Variable
        {
            get
            {
                return _Variable;
            }
            set
            {
                _Variable = value;
                RaisePropertyChanged("Variable");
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
        /// Checked accessor: throws MissingRequiredParameterException naming RESULTVARIABLE when
        /// Variable is null, and returns any non-null value, even an empty one.
        /// </summary>
        public string RVariable
        {
            get
            {
                if (Variable == null) throw new MissingRequiredParameterException(PVariable);
                return Variable;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // Specific is chosen only by the presence of the ID key. In Current mode Id is left
            // untouched, so it may still hold a value from before.
            if (p.Has(PId))
            {
                Id = p.GetString(PId);
                StatusType = StatusTypes.Specific;
            }
            else
            {
                StatusType = StatusTypes.Current;
            }
            Variable = p.GetString(PVariable);
            Dataset = p.GetString(PDataset);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // In Current mode the ID key is removed, so the next Load picks Current again.
            if (StatusType == StatusTypes.Specific)
                p.Set(PId, Id);
            else
                p.Set(PId, null);

            p.Set(PVariable, Variable, false);
            p.Set(PDataset, Dataset, false);
        }
    }
}
