using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.VistA;

namespace BMS.VistaIntegration.Mdws
{
    /// <summary>
    /// Makes sessions that read a VistA through its MDWS endpoint.
    /// </summary>
    public class MdwsVistASessionFactory : IVistASessionFactory
    {
        public IVistASession MakeVistASession(VistASite site)
        {
            return new MdwsVistASession(site);
        }
    }
}
