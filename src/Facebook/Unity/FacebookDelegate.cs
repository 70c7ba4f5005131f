namespace Facebook.Unity
{
    using System;

    /// <summary>
    /// Delegate used by <see cref="FB"/> when calling all Facebook methods.
    /// </summary>
    /// <typeparam name="T">The Type of <see cref="IResult"/> that will be returned for the callback method.</typeparam>

    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
