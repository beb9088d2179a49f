namespace Twitterizer.Core
{
    using System;

    /// <summary>
    /// Defines the <see cref="Twitterizer.Core.AuthorizedCommandAttribute"/>
    /// </summary>
    /// <remarks>Use this to declare a command  that needs OAuth authorization</remarks>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    internal sealed class AuthorizedCommandAttribute : Attribute
    {
    }
}
