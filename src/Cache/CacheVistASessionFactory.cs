using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.VistA;

namespace BMS.VistaIntegration.Cache
{
    /// <summary>
    /// Makes sessions that read a VistA's Caché database through ODBC.
    /// </summary>
    public class CacheVistASessionFactory : IVistASessionFactory
    {
        public IVistASession MakeVistASession(VistASite site)
        {
            return new CacheVistASession();
        }
    }
}
