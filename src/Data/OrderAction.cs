using System;

namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// An action on a patient's order for an orderable item.
    /// </summary>
    public class OrderAction : Entity
    {
        public string PatientIEN { get; set; }
        public string OrderableItemName { get; set; }
        public DateTime DateTimeOrdered { get; set; }
    }
}
