namespace CMS.Framework.Diagnostics
{
    /// <summary>
    /// Provided is value zero and is therefore the default state.
    /// </summary>
    public enum DiagnosticProvideStates
    {
        /// <summary>
        /// Provided.
        /// </summary>
        Provided,

        /// <summary>
        /// Nothing.
        /// </summary>
        Nothing,

        /// <summary>
        /// Hided.
        /// </summary>
        Hided,
    }
}
