namespace BMS.VistaIntegration.FacadeContracts.Admin
{
    /// <summary>
    /// How one data type is read from a VistA, and whether HL7 events read it.
    /// </summary>
    public class DataRetrieval
    {
        public DataRetrievalMethod DataRetrievalMethod { get; set; }
        public bool IsHL7Enabled { get; set; }
    }
}
