using BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.VistA
{
    /// <summary>
    /// Makes the sessions of one way of reading a VistA.
    /// </summary>
    public interface IVistASessionFactory
    {
        IVistASession MakeVistASession(VistASite site);
    }
}
