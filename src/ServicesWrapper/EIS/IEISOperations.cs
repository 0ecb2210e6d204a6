using BMS.Facade.Data;
using InfoWorld.HL7.ITS;

namespace BMS.ServicesWrapper.EIS
{
    /// <summary>
    /// The EIS entity service.
    /// </summary>
    public interface IEISOperations
    {
        VistaSite GetVistaSite(II id);
    }
}
