using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.VistA;
using StandIns;

namespace BMS.VistaIntegration.Mdws
{
    /// <summary>
    /// A session with the VistA at the site's MDWS endpoint.
    /// </summary>
    public class MdwsVistASession : IVistASession
    {
        private readonly VistASite site;

        private IVistAQuery vista;

        public MdwsVistASession(VistASite site)
        {
            this.site = site;
        }

        /// <summary>
        /// Opens the VistA at the site's MDWS endpoint; MDWS needs no connection info.
        /// </summary>
        public void Open(VistAConnectionInfo info)
        {
            this.vista = VistASystem.Connect(this.site.MdwsEndpointUrl);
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
