namespace BMS.VistaIntegration.FacadeContracts.Admin
{
    /// <summary>
    /// The kinds of data read from a VistA.
    /// </summary>
    public enum VistaDataType
    {
        SELECT_PATIENT_RESOURCE,
        SELECT_ADMIT_DISCHARGE_TRANSFER
    }
}
