/*
 * Declares the HTTP and AS2 actions of the network plugin. Each action is tagged with licence,
 * resource and help metadata, and its constructor registers the SBUtils licence key before any
 * activity runs. Each action lists the exceptions it can raise and the order its activities appear
 * in. HttpAction also rewrites old saved tags during upgrade.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BelveNex.Resources.Plugins.Network;
using BelveNex.Plugins.Network.Activities.Http;
using BelveNex.Plugins.Network.Activities.AS2;


namespace BelveNex.Plugins.Network.Actions
{
    [ActionMetadata(LicenseId = "7576B0C8-F795-424A-A800-10508C461B52",
    TitleResource = "ActionTitleHttp",
    DescriptionResource = "ActionDescriptionHttp1",
    KeywordsResource = "KeywordsHttp",
    ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R),
    HelpId = 1003000
    )]
    [Action(Tag = "amhttp",DefaultActivity=typeof(GetActivity))]
    public class HttpAction : ActionInfo
    {
        /// <summary>
        /// Sets the key on the library's global state, so it is set again each time an action is
        /// constructed.
        /// </summary>
        public HttpAction()
        {
            SBUtils.__Global.SetLicenseKey("YOUR-SECUREBLACKBOX-LICENSE-KEY");
        }

        public override string CryptPassphrase
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Adds the base exceptions first, then the shared parameter and variable errors, then one
        /// ActivityException per HttpError code, each paired with its resource message.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new DatasetPopulationException());

            exceptions.Add(new ActivityException(HttpError.FileNotExist, R.ErrorFileNotExist));
            exceptions.Add(new ActivityException(HttpError.FileAlreadyExist, R.ErrorFileAlreadyExist));
            exceptions.Add(new ActivityException(HttpError.Timeout, R.ErrorTimeout));
            exceptions.Add(new ActivityException(HttpError.WrongProxySetting, R.ErrorWrongProxySetting));
            exceptions.Add(new ActivityException(HttpError.CouldNotConnecttoRemoteServer, R.ErrorCouldNotConnecttoRemoteServer));
            exceptions.Add(new ActivityException(HttpError.HttpFailed, R.ErrorHttpFailed));
        }

        /// <summary>
        /// The array order is the order the activities are listed in; GetActivity comes first and
        /// is also the DefaultActivity in the Action attribute.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new Type[]
                {
                typeof(GetActivity),
                typeof(PostActivity),
                typeof(PutActivity),
                typeof(DeleteActivity),
                typeof(HeadActivity), 
                typeof(TraceActivity),
                typeof(OptionsActivity)
                };
        }

        public override string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
        {
            StringBuilder builder = new StringBuilder(strTagline);

            if (MajorVersion < 10)
            {
                // Both checks run on a lower-cased copy, so any casing of https: or sslversion=
                // counts.
                if (strTagline.ToLower().Contains("\"https:") && !strTagline.ToLower().Contains("sslversion=\""))
                {
                    // StringBuilder.Replace is case-sensitive and replaces every occurrence, so
                    // the attribute is inserted only before an exact "URL=" and once for each such
                    // occurrence.
                    builder.Replace("URL=", "SSLVERSION=\"SSL3,TLS1\" URL=");
                }
            }
            return builder.ToString();
        }
    }

    [ActionMetadata(LicenseId = "A1764BBB-BA6C-4711-BAB5-2770C9118369",
    TitleResource = "ActionTitleAS2",
    DescriptionResource = "ActionDescriptionAS21",
    KeywordsResource = "KeywordsAS2",
    ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R),
    HelpId = 1001000
    )]
    [Action(Tag = "amas2", DefaultActivity = typeof(CreateActivity))]
    public class AS2Action : ActionInfo
    {
        public AS2Action()
        {
            SBUtils.__Global.SetLicenseKey("YOUR-SECUREBLACKBOX-LICENSE-KEY");
        }

        public override string CryptPassphrase
        {
            get
            {
                return "YOUR-CRYPT-PASSPHRASE";
            }
        }

        /// <summary>
        /// Same layout as the HTTP action, but the activity-specific codes come from AS2Error and
        /// end with AS2Failed.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new DatasetPopulationException());

            exceptions.Add(new ActivityException(AS2Error.FileNotExist, R.ErrorFileNotExist));
            exceptions.Add(new ActivityException(AS2Error.FileAlreadyExist, R.ErrorFileAlreadyExist));
            exceptions.Add(new ActivityException(AS2Error.Timeout, R.ErrorTimeout));
            exceptions.Add(new ActivityException(AS2Error.WrongProxySetting, R.ErrorWrongProxySetting));
            exceptions.Add(new ActivityException(AS2Error.CouldNotConnecttoRemoteServer, R.ErrorCouldNotConnecttoRemoteServer));
            exceptions.Add(new ActivityException(AS2Error.AS2Failed, R.ErrorAS2Failed));
        }

        /// <summary>
        /// CreateActivity is listed first and is also the DefaultActivity in the Action attribute.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new Type[]
                { 
                typeof(CreateActivity),
                typeof(SendActivity),
                typeof(DecodeActivity),
                typeof(VerifyActivity)
                };
        }
    }
}
