// Stand-in for the BelveNex host SDK (BelveNex.Utilities.v10.InfoManager): where the host keeps
// its own files, the folder BelveNex under the user's application data.
using System;
using System.IO;

namespace BelveNex.Utilities.v10
{
    public static class InfoManager
    {
        /// <summary>The path of the host's uri.txt; its folder is made if missing.</summary>
        public static string GetURIFilePath()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BelveNex");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "uri.txt");
        }
    }
}
