using BMS.Facade.Data;
using BMS.Utils;

namespace BMS.Facade
{
    /// <summary>
    /// The back end's ADT service.
    /// </summary>
    public interface IADTOperations
    {
        /// <summary>
        /// The newest act of that type for the patient at the facility; null when there is none.
        /// </summary>
        Act GetLastAct(string patientSsn, ActType actType, string facility);
    }
}
