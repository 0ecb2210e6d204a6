namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// A VistA record, identified by its IEN.
    /// </summary>
    public abstract class Entity
    {
        public string IEN { get; set; }
    }
}
