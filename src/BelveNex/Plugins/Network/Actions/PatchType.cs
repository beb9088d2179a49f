/*
 * Names the two patch data kinds, Text and File, whose labels come from resource entries.
 */
using System.IO;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Actions
{
    public enum PatchType
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "text")]
        Text,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "file")]
        File
    }
}
