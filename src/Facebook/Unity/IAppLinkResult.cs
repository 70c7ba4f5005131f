namespace Facebook.Unity
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Result interface for App Links API.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the String for the App Link URL.
        /// </summary>
        string Url { get; }

        /// <summary>
        /// Gets the targeted app URL found in the App Links metadata.
        /// </summary>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the referrer app link URL found in original request, if any.
        /// http://applinks.org/documentation/#fetching-target-app-data
        /// </summary>
        string Ref { get; }

        /// <summary>
        /// Gets extra arguments passed through the App Link (typically from the Ref parameter).
        /// </summary>
        IDictionary<string, object> Extras { get; }
    }
}
