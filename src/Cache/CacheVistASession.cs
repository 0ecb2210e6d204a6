using BMS.VistaIntegration.VistA;
using StandIns;

namespace BMS.VistaIntegration.Cache
{
    /// <summary>
    /// A session with a VistA's Caché database over ODBC.
    /// </summary>
    public class CacheVistASession : IVistASession
    {
        private IVistAQuery vista;

        /// <summary>
        /// Opens the Caché database that the ODBC connection info names.
        /// </summary>
        public void Open(VistAConnectionInfo info)
        {
            this.vista = VistASystem.Connect(info.ConnectionString);
        }

        public IVistAQuery MakeQuery()
        {
            return this.vista;
        }

        public void Dispose()
        {
            this.vista = null;
        }
    }
}
