namespace Twitterizer
{
    using System;

    /// <summary>
    /// Defines the <see cref="Twitterizer.RateLimitedAttribute"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    internal sealed class RateLimitedAttribute : Attribute
    {
    }
}
