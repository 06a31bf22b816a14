namespace ChartboostSDK
{
    /// <summary>
    /// FullScreen Ad Status bar behavior.
    /// </summary>
    public enum CBStatusBarBehavior
    {
        /// <summary>
        /// Ignores the status bar color and stays consistent.
        /// </summary>
        Ignore = 0,

        /// <summary>
        /// Tries to respect the recomendation if there is some transparent buttons. If not, defaults to <code>respect</code>
        /// </summary>
        RespectButtons = 1,

        /// <summary>
        /// Respects the recomendation.
        /// </summary>
        Respect = 2,
    }

}
