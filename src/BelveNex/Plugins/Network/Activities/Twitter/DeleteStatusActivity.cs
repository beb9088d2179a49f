/*
 * Defines the "delete_status" activity of TwitterAction and describes it from a
 * DeleteStatusBinder. It writes the deletion clause first, with or without a status Id. Then, in a
 * fixed order, it adds clauses for the result variable, the status dataset and the user's screen
 * name. Each of those clauses is added only when its value is set.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using BelveNex.Resources.Plugins.Network;
using System.Text;

namespace BelveNex.Plugins.Network.Activities.Twitter
{
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelTwitterDeleteStatus",
        TitleResource = "ActivityTitleTwitterDeleteStatus",
        CategoryResource = "CategoryStatus",
        KeywordsResource = "KeywordsTwitterDeleteStatus",
        HelpId = 1005801)]
    [Activity(Id = "delete_status", BelongsTo = typeof(TwitterAction), BinderType = typeof(DeleteStatusBinder))]
    public class DeleteStatusActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var info = args.Binder as DeleteStatusBinder;
            StringBuilder step = args.Builder;

            // The binder values are read once into locals before any text is built.
            string dataset = info.Dataset;
            string screenName = info.ScreenName;
            string variable = info.Variable;

            // With an Id, the text names that status. Without one, the resource text is appended
            // as it is, with no formatting.
            if (!string.IsNullOrEmpty(info.Id))
            {
                // Calling string.Format and then Append produces the same text that AppendFormat
                // produces in the other activities.
                step.Append(string.Format(R.ActivitySDTwitterDeleteStatusById, info.Id));
            }
            else
            {
                step.Append(R.ActivitySDTwitterDeleteStatus);
            }

            // Each optional clause is skipped when its value is null or empty, and the clauses
            // always appear in this order: variable, dataset, screen name.
            if (!string.IsNullOrEmpty(variable))
            {
                step.Append(string.Format(R.ActivitySDTwitterResultVariable, variable));
            }

            if (!string.IsNullOrEmpty(dataset))
            {
                step.Append(string.Format(R.ActivitySDTwitterStatusDataset, dataset));
            }

            // The user clause is appended last, after the result clauses.
            if (!string.IsNullOrEmpty(screenName))
            {
                step.Append(string.Format(R.ActivitySDTwitterUser, screenName));
            }
        }
    }
}
