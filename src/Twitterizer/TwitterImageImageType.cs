using System;

namespace Twitterizer
{
    /// <summary>
    /// Twitter Image Image type
    /// </summary>
    [Serializable]
    public enum TwitterImageImageType
    {
        Jpeg,
        Gif,
        PNG
    }
}
