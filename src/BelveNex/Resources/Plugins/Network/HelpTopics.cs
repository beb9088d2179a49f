namespace BelveNex.Resources.Plugins.Network
{
    /// <summary>The plug-in's help topics; each value is the number in its name.</summary>
    public enum HelpTopics
    {
        HelpTopic1001800 = 1001800,
        HelpTopic1001801 = 1001801,
        HelpTopic1001802 = 1001802,
        HelpTopic1001803 = 1001803,
        HelpTopic1004000 = 1004000,
    }
}
