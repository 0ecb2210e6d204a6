using System.Collections.Generic;
using BMS.VistaIntegration.FacadeContracts;

namespace BMS.Facade
{
    /// <summary>
    /// The back end's configuration service.
    /// </summary>
    public interface IConfigurationOperations
    {
        IList<VistASite> GetVistaSites(string domain);
    }
}
