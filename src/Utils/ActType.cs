namespace BMS.Utils
{
    /// <summary>
    /// The kinds of ADT act recorded for a patient.
    /// </summary>
    public enum ActType
    {
        NoActivity,
        Admission,
        Transfer,
        Discharge
    }
}
