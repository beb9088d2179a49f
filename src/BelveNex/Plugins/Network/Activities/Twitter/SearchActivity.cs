/*
 * Describes a search step. The query is always formatted into the lead text, then a
 * search-specific dataset suffix and a screen-name suffix are appended to the caller's
 * StringBuilder, each only when its value is non-empty.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = @"ActivityLabelTwitterSearch",
        TitleResource = @"ActivityTitleTwitterSearch",
        CategoryResource = @"CategoryStatus",
        KeywordsResource = @"KeywordsTwitterSearch", HelpId = 1005809)]
    [Activity(DefaultAttribute = "QUERY", Id = @"search", BelongsTo = typeof(TwitterAction), BinderType = typeof(SearchBinder))]
    public class SearchActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            SearchBinder binder = args.Binder as SearchBinder;
            StringBuilder builder = args.Builder;

            string dataset = binder.Dataset;
            string screenName = binder.ScreenName;
            string query = binder.Query;

            // Query is not checked, so an unset query still yields the lead text with an empty
            // slot.
            builder.Append(string.Format(R.ActivitySDTwitterSearch, query));

            if (!string.IsNullOrEmpty(dataset))
            {
                // Uses ActivitySDTwitterSearchDataset rather than the status dataset template that
                // the status-posting activities use.
                builder.Append(string.Format(R.ActivitySDTwitterSearchDataset, dataset));
            }

            if (!string.IsNullOrEmpty(screenName))
            {
                builder.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
