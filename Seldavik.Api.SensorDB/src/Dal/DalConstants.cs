namespace Seldavik.Api.SensorDB.Dal
{
    /// <summary>
    /// Shared constants for the data access layer; the provider name must match the VistaDB
    /// provider registered with the data provider factories.
    /// </summary>
    internal static class DalConstants
    {
        /// <summary>
        /// Invariant name of the VistaDB database provider
        /// </summary>
        internal const string VISTADB_PROVIDER_INVARIANT_NAME = "System.Data.VistaDB5";

        /// <summary>
        /// Constant for a translation that does not exist
        /// </summary>
        internal const string NOT_TRANSLATED = "[NOT TRANSLATED]";
    }
}
