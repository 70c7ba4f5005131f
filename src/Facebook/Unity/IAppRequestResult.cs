namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result interface for App Request API.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request ID for the result.
        /// </summary>
        string RequestID { get; }

        /// <summary>
        /// Gets the users the user selected for the result.
        /// </summary>
        IEnumerable<string> To { get; }
    }
}
