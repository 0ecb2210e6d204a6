namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// VistA's patient movement transaction types.
    /// </summary>
    public enum MovementTransactionType
    {
        NoActivity = 0,
        Admission = 1,
        Transfer = 2,
        Discharge = 3
    }
}
