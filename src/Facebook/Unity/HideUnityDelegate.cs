namespace Facebook.Unity
{
    using System;

    /// <summary>
    /// Delegate to handle when Unity is shown/hidden.
    /// </summary>
    /// <param name="isUnityShown">Flag to handle when unity is shown.</param>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
