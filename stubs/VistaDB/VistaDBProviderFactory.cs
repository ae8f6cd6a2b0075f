// Stand-in for VistaDB.Provider.VistaDBProviderFactory of the VistaDB 5 engine (not served): the
// provider factory whose connections hand every command to SQLite through Mono.Data.Sqlite.
using System.Data.Common;

namespace VistaDB.Provider
{
    /// <summary>
    /// Provider factory of the "System.Data.VistaDB5" provider.
    /// </summary>
    public sealed class VistaDBProviderFactory : DbProviderFactory
    {
        /// <summary>
        /// The one instance of the factory.
        /// </summary>
        public static readonly VistaDBProviderFactory Instance = new VistaDBProviderFactory();

        private VistaDBProviderFactory()
        {
        }

        public override DbConnection CreateConnection()
        {
            return new VistaDBConnection();
        }
    }
}
