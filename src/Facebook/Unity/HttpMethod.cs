namespace Facebook.Unity
{
    /// <summary>
    /// Request is made to the graph api using one of the request methods.
    /// <see cref="FB.API(string, HttpMethod, FacebookDelegate{IGraphResult}, IDictionary{string, string}"/>
    /// The request makes a call to the server using the open graph protocol and returns the corresponding
    /// graph object for the id specified.
    /// <example>For example https://graph.facebook.com/platform is requested using a
    /// graph <c>GET</c> request returns the following <code>{ "id": "19292868552" }</code>.
    /// </example>
    /// However in this case the id specified in the request url is the string platform and is
    /// highly unlikely that there is a corresponding graph object with this name.
    /// Therefore in such cases the request is deemed to be mal-formed and the corresponding callback
    /// invoked with an IGraphResult instance containing the appropriate error message.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// A GET request.
        /// </summary>
        GET,

        /// <summary>
        /// A POST request.
        /// </summary>
        POST,

        /// <summary>
        /// A DELETE request.
        /// </summary>
        DELETE
    }
}
