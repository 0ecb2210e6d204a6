// Part of the back-end stand-in: an act as its data file holds it.
using BMS.Facade.Data;
using BMS.Utils;

namespace StandIns
{
    /// <summary>
    /// An act with its type, the patient's SSN and the facility it happened at.
    /// </summary>
    public class ActRecord : Act
    {
        public ActType Type { get; set; }
        public string PatientSsn { get; set; }
        public string Facility { get; set; }
    }
}
