namespace BMS.Facade.Data
{
    /// <summary>
    /// A VistA site as EIS knows it.
    /// </summary>
    public class VistaSite
    {
        public string Number { get; set; }
    }
}
