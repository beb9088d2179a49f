/*
 * Registers the network plugin and places it under the group name read from the plugin's resource
 * class.
 */
using BelveNex.Plugins;
using System.Xml.Serialization;
using BelveNex.Resources.Plugins.Network;
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network
{
	public class NetworkPlugin : PluginInfo
	{
		public override string Group
		{
			get
			{
                return R.PluginGroup;
			}
		}
	}
}
