namespace Twitterizer.Core
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the <see cref="TwitterCollection{T}"/>
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class TwitterCollection<T> : Collection<T>
        where T : class, ITwitterObject
    {
        /// <summary>
        /// Gets or sets the Annotations
        /// </summary>
        [DataMember]
        public Dictionary<string, string> Annotations { get; set; }
    }
}
