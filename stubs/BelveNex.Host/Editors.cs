// Stand-in for the BelveNex host SDK (BelveNex.Plugins.Utilities): the shared editors that
// binders embed for a date-time expression and a file-attribute filter.
namespace BelveNex.Plugins.Utilities
{
    public class DateTimeBinder : GenericBinder
    {
        private string dateTimeExpression;

        public string DateTimeExpression
        {
            get { return dateTimeExpression; }
            set { dateTimeExpression = value; RaisePropertyChanged("DateTimeExpression"); }
        }
    }

    public class FileAttributesBinder : GenericBinder
    {
        private string attributeFilter;

        public string AttributeFilter
        {
            get { return attributeFilter; }
            set { attributeFilter = value; RaisePropertyChanged("AttributeFilter"); }
        }
    }
}
