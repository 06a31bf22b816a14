namespace ChartboostSDK
{
    /// <summary>
    /// Click error.
    /// </summary>
    public enum CBClickError
    {
        /// <summary>
        /// The URL is malformed.
        /// </summary>
        UriInvalid = 0,

        /// <summary>
        /// The URL is not a network or a known handler.
        /// </summary>
        UriUnrecognized = 1,

        /// <summary>
        /// Age gate failure.
        /// </summary>
        AgeGateFailure = 2,

        /// <summary>
        /// An internal error occured.
        /// </summary>
        Internal = 3,
    }
}
