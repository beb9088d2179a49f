// Stand-in for the BelveNex host's shared resources (BelveNex.Resources.Plugins.Common.R),
// which several plug-ins' enum labels name.
using System.Globalization;
using System.Resources;

namespace BelveNex.Resources.Plugins.Common
{
    public class R
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("BelveNex.Resources.Plugins.Common.R", typeof(R).Assembly);
                return resourceManager;
            }
        }

        public static CultureInfo Culture { get; set; }
    }
}
