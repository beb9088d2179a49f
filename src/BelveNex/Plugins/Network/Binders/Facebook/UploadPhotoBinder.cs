/*
 * Adds photo upload settings to the authentication binder. These cover where the photo goes, the
 * comment, the dataset, the file path, the album fields, and a file selection pattern made of
 * subfolders, an exclude mask, date limits and an attribute filter. The PhotoType setter keeps
 * IsExistAlbum and IsNewAlbum in step for binding. Load reads every key after base.Load. Save
 * writes most keys only when they hold a value, and writes the album ID or title only for the
 * matching PhotoType. The date limits and the attribute filter live in helper binders created in
 * the constructor, and Load and Save both rely on those helpers being present.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BelveNex.Plugins.Utilities;
using System.Collections.ObjectModel;
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Binders.Facebook
{
    public class UploadPhotoBinder : FacebookAuthenticationCtrlBinder
    {
        #region personally defined strings
        //params
        const string ParamPhotoDestine = "PHOTOLOCATION";
        const string ParamComment = "COMMENT";
        const string ParamPhotoDataset = "PHOTODATASET";
        const string ParamPhotoFilePath = "PHOTOFILEPATH";
        /// <summary>
        /// This key has the same text as PAttributeFilter, so Load fills both AttriFilter and
        /// AttributesBinder.AttributeFilter from one entry. Save writes only the AttributesBinder
        /// value.
        /// </summary>
        const string ParamAttrFilter = "ATTRFILTER";
        const string ParamAlbumTitle = "ALBUMTITLE";
        const string ParamAlbumID = "ALBUMID";

        //pattern parameters
        const string PExcludeMask = "EXCLUDE";
        const string PExcludeRegularExpression = "RE";
        const string PIfNewerThan = "ISNEWERTHAN";
        const string PIfOlderThan = "ISOLDERTHAN";
        const string PIncludeSubFolders = "SUBFOLDERS";
        const string PAttributeFilter = "ATTRFILTER";

        #endregion

        #region private fields
        //params
        private PhotoTypes _PhotoType;
        private string _Comment;
        private string _PhotoDataset;
        private string _AlbumTitle;
        private string _PhotoFilePath;
        private string _AttriFilter;
        private string _AlbumID;
        //files to upload
        private List<string> _FileList;
        /// <summary>
        /// Read through AlbumNames, which on first access creates a collection holding two null
        /// strings.
        /// </summary>
        private ObservableCollection<string> _AlbumNames;

        //pattern variables
        private bool _IsExistAlbum;
        private bool _IsNewAlbum;
        private bool _IncludeSubFolders;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;
        private DateTimeBinder _IfNewerThan;
        private DateTimeBinder _IfOlderThan;
        private FileAttributesBinder _AttributesBinder;

        #endregion

        /// <summary>
        /// The helper binders are created here and their setters are private, so these are the
        /// instances that Load and Save dereference directly.
        /// </summary>
        public UploadPhotoBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
        }

        #region[properties]

        public virtual PhotoTypes PhotoType
        {
            get { return _PhotoType; }
            // At most one album flag ends up true: ExistingAlbum sets IsExistAlbum, NewAlbum sets
            // IsNewAlbum, and any other type, such as Wall, clears both. The flag notices fire
            // before the PhotoType notice.
            set
            {
                _PhotoType = value;
                if (_PhotoType == PhotoTypes.ExistingAlbum)
                {
                    IsExistAlbum = true;
                }
                else { IsExistAlbum = false; }
                if (_PhotoType == PhotoTypes.NewAlbum)
                {
                    IsNewAlbum = true;
                }
                else { IsNewAlbum = false; }
                RaisePropertyChanged("PhotoType");
            }
        }

        public virtual string Comment
        {
            get { return _Comment; }
            set
            {
                _Comment = value;
                RaisePropertyChanged("Comment");
            }
        }


        public string PhotoDataset
        {
            get { return _PhotoDataset; }
            set
            {
                _PhotoDataset = value;
                RaisePropertyChanged("PhotoDataset");
            }
        }

        public string AlbumTitle
        {
            get { return _AlbumTitle; }
            set
            {
                _AlbumTitle = value;
                RaisePropertyChanged("AlbumTitle");
            }
        }

        public string PhotoFilePath
        {
            get { return _PhotoFilePath; }
            set
            {
                _PhotoFilePath = value;
                RaisePropertyChanged("PhotoFilePath");
            }
        }

        public string AttriFilter
        {
            get { return _AttriFilter; }
            set
            {
                _AttriFilter = value;
                RaisePropertyChanged("AttriFilter");
            }
        }

        public string AlbumID
        {
            get { return _AlbumID; }
            set
            {
                _AlbumID = value;
                RaisePropertyChanged("AlbumID");
            }
        }

        public List<string> FileList
        {
            get { return _FileList; }
            set { _FileList = value; }
        }

        public ObservableCollection<string> AlbumNames
        {
            get { if(_AlbumNames==null) _AlbumNames = new ObservableCollection<string>(new string[2]);          return _AlbumNames;}
            set { if (value != _AlbumNames) _AlbumNames = value; }
        }

        public bool IsExistAlbum
        {
            get { return _IsExistAlbum; }
            set
            {
                _IsExistAlbum = value;
                RaisePropertyChanged("IsExistAlbum");
            }
        }

        public bool IsNewAlbum
        {
            get { return _IsNewAlbum; }
            set
            {
                _IsNewAlbum = value;
                RaisePropertyChanged("IsNewAlbum");
            }
        }
        #endregion
         #region pattern properties
        public bool IncludeSubFolders
        {
            get { return _IncludeSubFolders; }
            set
            {
                _IncludeSubFolders = value;
                RaisePropertyChanged("IncludeSubFolders");
            }
        }

        public string ExcludeMask
        {
            get { return _ExcludeMask; }
            set
            {
                _ExcludeMask = value;
                RaisePropertyChanged("ExcludeMask");
            }
        }

        public bool ExcludeRegularExpression
        {
            get { return _ExcludeRegularExpression; }
            set
            {
                _ExcludeRegularExpression = value;
                RaisePropertyChanged("ExcludeRegularExpression");
            }
        }

        public bool HasIfNewerThan
        {
            get { return _HasIfNewerThan; }
            set
            {
                _HasIfNewerThan = value;
                RaisePropertyChanged("HasIfNewerThan");
            }
        }
        public DateTimeBinder IfNewerThan
        {
            get { return _IfNewerThan; }
            private set { _IfNewerThan = value; }
        }

        public bool HasIfOlderThan
        {
            get { return _HasIfOlderThan; }
            set
            {
                _HasIfOlderThan = value;
                RaisePropertyChanged("HasIfOlderThan");
            }
        }
        public DateTimeBinder IfOlderThan
        {
            get { return _IfOlderThan; }
            private set { _IfOlderThan = value; }
        }

        public FileAttributesBinder AttributesBinder
        {
            get { return _AttributesBinder; }
            private set { _AttributesBinder = value; }
        }
        #endregion

        /// <summary>
        /// Runs the base check first and discards its result, then for a blank value looks up
        /// "Param" + name on UploadPhotoBinder; name "Comment" finds ParamComment with key
        /// "COMMENT". The P-prefixed pattern keys cannot be reached by this lookup, because every
        /// name it builds starts with "Param".
        /// </summary>
        public override String RFilter(String value, String name)
        {
            base.RFilter(value, name);
            if (String.IsNullOrWhiteSpace(value))
            {
                String FieldName = String.Format("Param{0}", name);
                Type type = typeof(UploadPhotoBinder);
                System.Reflection.FieldInfo field = type.GetField(FieldName,
                    System.Reflection.BindingFlags.Static
                    | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic);

                var key = field.GetValue(field.Name);
                
                throw new MissingRequiredParameterException(key.ToString());
            }
            return value;
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // PhotoType defaults to Wall when the key is absent. Assigning through the property
            // also sets the two album flags.
            PhotoType     = p.GetEnum<PhotoTypes>(ParamPhotoDestine, PhotoTypes.Wall, false);
            Comment       =  p.GetString(ParamComment);
            PhotoDataset  =  p.GetString(ParamPhotoDataset);
            AlbumTitle    =  p.GetString(ParamAlbumTitle);
            PhotoFilePath =  p.GetString(ParamPhotoFilePath);
            AttriFilter   =  p.GetString(ParamAttrFilter);
            AlbumID       =  p.GetString(ParamAlbumID);

            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);

            ExcludeMask = p.GetString(PExcludeMask);

            // The regex flag is read only when a mask exists, which matches Save writing both keys
            // together. Otherwise ExcludeRegularExpression keeps its previous value.
            if (!string.IsNullOrEmpty(ExcludeMask))
                ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            // Load only ever turns the Has flags on, never off. The expression is copied into the
            // helper even when its key is absent.
            if (p.Has(PIfNewerThan))
                HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);

            if (p.Has(PIfOlderThan))
                HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);

            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(ParamPhotoDestine, PhotoType, false);
            p.Set(ParamComment, Comment);
            if (!string.IsNullOrEmpty(PhotoDataset))
            {
                p.Set(ParamPhotoDataset, PhotoDataset);
            }

            // The album ID is written only for ExistingAlbum and the title only for NewAlbum, so
            // the field belonging to the other album type is not written.
            if (!string.IsNullOrEmpty(AlbumID) && PhotoType == PhotoTypes.ExistingAlbum)
                p.Set(ParamAlbumID, AlbumID);

            if (!string.IsNullOrEmpty(AlbumTitle) && PhotoType == PhotoTypes.NewAlbum)
                p.Set(ParamAlbumTitle, AlbumTitle);

            if (!string.IsNullOrEmpty(PhotoFilePath)) p.Set(ParamPhotoFilePath, PhotoFilePath);

            // Subfolder inclusion is written only when it is true.
            if (IncludeSubFolders)
            {
                p.Set(PIncludeSubFolders, IncludeSubFolders);
            }

            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }

            // A date expression is saved only when its Has flag is set. Load sets that flag when
            // the key is present, so a limit survives a Load and Save round trip.
            if (HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }

            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            }

            // Whitespace-only filters are not written. The attribute key is saved only from
            // AttributesBinder, never from AttriFilter.
            if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))
                p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
        }
    }
}
