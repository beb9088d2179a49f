namespace BelveNex.Resources.Plugins.Network
{
    /// <summary>The plug-in's help topics; each value is the number in its name.</summary>
    public enum HelpTopics
    {
        HelpTopic1001001 = 1001001,
        HelpTopic1001002 = 1001002,
        HelpTopic1001003 = 1001003,
        HelpTopic1001004 = 1001004,
        HelpTopic1001800 = 1001800,
        HelpTopic1001801 = 1001801,
        HelpTopic1001802 = 1001802,
        HelpTopic1001803 = 1001803,
        HelpTopic1002700 = 1002700,
        HelpTopic1002701 = 1002701,
        HelpTopic1003400 = 1003400,
        HelpTopic1004000 = 1004000,
        HelpTopic1005800 = 1005800,
    }
}
