/*
 * Bundles connection string, provider invariant name and two-letter language code for database
 * access.
 */
#region Using


#endregion

namespace Seldavik.Api.SensorDB.Dal
{
    internal class ConnectionInfo
    {
        internal string ConnectionString { get; set; }
        internal string ProviderInvariantName { get; set; }
        internal string TwoLetterISOLanguageName { get; set; }
    }
}
