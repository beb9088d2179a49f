/*
 * Registers the HTTP "define" step, bound to DefineBinder and marked as creating a session, and
 * writes its step description: the session name formatted through a resource string, then the
 * client settings appended by a shared utility.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Activities.Http
{
    [ActivityAttribute(
            Id = "define",
            BelongsTo = typeof(HttpAction),
            BinderType = typeof(DefineBinder)
        ),

        ActivityMetadataAttribute(
            ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R),
            LabelResource = "ActivityLabelHttpDefine",
            TitleResource = "ActivityTitleHttpDefine",
            CategoryResource = "CategoryConnection",
            KeywordsResource = "KeywordsHttpDefine",
            CreatesSession = true,
            HelpId = 1003008)]

    public class DefineActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // The cast relies on the binder matching the BinderType declared in the attribute; any
            // other binder type throws InvalidCastException.
            DefineBinder typedBinder = (DefineBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivityHTTPCreateSession, typedBinder.SessionName);

            // The session's client settings follow.
            Utilities.GetHttpClientString(typedBinder, args.Builder);
        }
    }
}
