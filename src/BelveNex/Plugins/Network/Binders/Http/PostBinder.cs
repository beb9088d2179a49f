/*
 * Holds the settings of an HTTP POST step on top of the shared HttpControlBinder settings. These
 * are the URL, the kind of body (PostType), the body data or the form field that carries a file, a
 * query-string flag, a list of form fields, and optional dataset and variable names for the
 * result. Load and Save call the base first. Save then writes the data keys according to the body
 * kind, and RUrl checks the URL after loading.
 */
#region

using System.Collections.ObjectModel;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Data;

#endregion

namespace BelveNex.Plugins.Network.Binders.Http
{
    #region

    #endregion

    public class PostBinder : HttpControlBinder
    {
        #region Constants

        #region Parameters

        public const string PUrl = "URL";
        public const string PType = "TYPE";
        public const string PData = "DATA";
        public const string PFileField = "FILEFIELD";
        public const string PQueryString = "QUERYSTRING";

        public const string PResultDataset = "RESULTDATASET";
        public const string PResultVariable = "RESULTVARIABLE";

        #endregion

        #endregion

        #region Properties

        private string _Url;
        private PostType _Type;
        private string _Data;
        private bool _QueryString;
        private string _FileField;
        private string _ResultDataset;
        private string _ResultVariable;

        public string Url
        {
            get { return _Url; }
            set
            {
                _Url = value;
                RaisePropertyChanged("Url");
            }
        }

        public PostType Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                RaisePropertyChanged("Type");
            }
        }

        public string Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                RaisePropertyChanged("Data");
            }
        }

        public bool QueryString
        {
            get { return _QueryString; }
            set
            {
                _QueryString = value;
                RaisePropertyChanged("QueryString");
            }
        }

        public string FileField
        {
            get { return _FileField; }
            set
            {
                _FileField = value;
                RaisePropertyChanged("FileField");
            }
        }

        #endregion

        #region Optional UI Properties

        /// <summary>
        /// Created once in the constructor and refilled by Load, so UI bindings to it stay valid.
        /// </summary>
        public ObservableCollection<Field> FieldsCollection { get; private set; }

        public string ResultDataset
        {
            get { return _ResultDataset; }
            set
            {
                _ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
            }
        }

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }

        #endregion

        #region Constructors

        public PostBinder()
        {
            FieldsCollection = new ObservableCollection<Field>();
        }

        #endregion

        #region Required Parameters (Post-Load Validation)

        /// <summary>
        /// Throws MissingRequiredParameterException with the URL key when Url is null, empty or
        /// whitespace.
        /// </summary>
        public string RUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Url)) throw new MissingRequiredParameterException(PUrl);
                return Url;
            }
        }

        #endregion

        #region Load / Save

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            Url = p.GetString(PUrl);
            // A missing TYPE key means Text, which is why Save omits TYPE for Text.
            Type = p.GetEnum(PType, PostType.Text);
            Data = p.GetString(PData);
            FileField = p.GetString(PFileField);
            QueryString = p.GetBoolean(PQueryString);

            // Cleared first so a reload replaces the previous field list instead of appending to
            // it.
            FieldsCollection.Clear();
            foreach (var field in p.GetObjects<Field>()) FieldsCollection.Add(field);
            ResultDataset = p.GetString(PResultDataset);
            ResultVariable = p.GetString(PResultVariable);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PUrl, Url);
            if (Type != PostType.Text)
            {
                p.Set(PType, Type);
            }
            
            // Text and File bodies always store DATA, even when it is empty.
            if (Type == PostType.Text || Type == PostType.File) p.Set(PData, Data);
            // A Field body stores FILEFIELD and DATA only when a file field name is given; without
            // one, neither key is written.
            if (Type == PostType.Field && !string.IsNullOrEmpty(FileField))
            {
                p.Set(PFileField, FileField);
                p.Set(PData, Data);
            }
            // Only a true flag is written.
            if (QueryString)
            {
                p.Set(PQueryString, QueryString);
            }

            // Field objects are replaced only when the list has entries, so with an empty list
            // this step removes nothing. Base Save has already called RemoveObjects earlier in the
            // same call.
            if (FieldsCollection.Count > 0)
            {
                p.RemoveObjects(typeof(Field));
                p.AddObjects(FieldsCollection);
            }
            // The result targets are stored only when they hold text.
            if (!string.IsNullOrEmpty(ResultDataset)) p.Set(PResultDataset, ResultDataset);
            if (!string.IsNullOrEmpty(ResultVariable)) p.Set(PResultVariable, ResultVariable);
        }

        #endregion
    }
}
