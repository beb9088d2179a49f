/*
 * Registers the Facebook photo-upload step, bound by id upload_photo to UploadPhotoBinder under
 * FacebookAction and filed under the update category. DeclareExceptions supplies the shared
 * Facebook error list. DescribeStep picks one of two description patterns, depending on whether a
 * comment accompanies the photo, and fills it from the binder's file path and comment.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Facebook;
using BelveNex.Resources.Plugins.Network;
using System.Collections.Generic;

namespace BelveNex.Plugins.Network.Activities.Facebook
{
    /// <summary>
    /// BinderType ties the step to UploadPhotoBinder, whose PhotoFilePath and Comment properties
    /// DescribeStep reads.
    /// </summary>
    [Activity(Id = "upload_photo", BinderType = typeof(UploadPhotoBinder), BelongsTo = typeof(FacebookAction))]
    [ActivityMetadata(
            ResourceClass = typeof(R),
            LabelResource = "ActivityLabelFacebookUploadPhoto",
            TitleResource = "ActivityTitleFacebookUploadPhoto",
            CategoryResource = "CategoryUpdate",
            KeywordsResource = "KeywordsFacebookUploadPhoto",
            HelpId = 1002707
            )]
    public class UploadPhotoActivity : ActivityInfo
    {
        /// <summary>
        /// Defines the exceptions that the Facebook activity will throw.
        /// </summary>
        /// <param name="exceptions">list of exceptions to add to.</param>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base list goes in first, then the eleven Facebook error codes with their
            // resource messages, matching the other Facebook activities.
            base.DeclareExceptions(exceptions);
            exceptions.Add(new ActivityException(FacebookErrors.FacebookFailed, R.ErrorCanNotConnectApp));
            exceptions.Add(new ActivityException(FacebookErrors.RetrievingToken, R.ErrorRetrievingToken));
            exceptions.Add(new ActivityException(FacebookErrors.LoginFail, R.ErrorLoginFail));
            exceptions.Add(new ActivityException(FacebookErrors.QueryFail, R.ErrorQueryFail));
            exceptions.Add(new ActivityException(FacebookErrors.AnalyticsFail, R.ErrorAnalyticsFail));
            exceptions.Add(new ActivityException(FacebookErrors.UpdateStatus, R.ErrorUpdateStatus));
            exceptions.Add(new ActivityException(FacebookErrors.UploadPhoto, R.ErrorUploadPhoto));
            exceptions.Add(new ActivityException(FacebookErrors.CreateSession, R.ErrorCreateSession));
            exceptions.Add(new ActivityException(FacebookErrors.AutoExtension, R.ErrorAutoExtension));
            exceptions.Add(new ActivityException(FacebookErrors.NoAccount, R.ErrorFacebookNoAccount));
            exceptions.Add(new ActivityException(FacebookErrors.NullValue, R.ErrorFacebookNullValue));
        }

        /// <summary>
        /// Used to describe the step when displayed within the macro builder.
        /// </summary>
        /// <param name="args">The arguments required to describe the step.</param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as UploadPhotoBinder;
            var sb = args.Builder;
            // A null or empty Comment selects the pattern that takes only the file path. A
            // whitespace-only comment is not empty, so it takes the other branch. For example, a
            // comment of " " selects the two-argument pattern with " " as its second argument.
            if (string.IsNullOrEmpty(binder.Comment))
            {
                sb.AppendFormat(R.ActivitySDFacebookUploadPhoto, binder.PhotoFilePath);
            }
            else
            {
                // Both patterns take the file path first. This one adds the comment as the second
                // argument.
                sb.AppendFormat(R.ActivitySDFacebookUploadPhotoComment, binder.PhotoFilePath, binder.Comment);
            }
        }
    }
}
