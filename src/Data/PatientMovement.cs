using System;

namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// A patient's admission, transfer or discharge in VistA.
    /// </summary>
    public class PatientMovement : Entity
    {
        public string PatientId { get; set; }
        public Patient Patient { get; set; }
        public DateTime DateTime { get; set; }
        public DateTime? EnteredOnDateTime { get; set; }
        /// <summary>
        /// The MovementTransactionType's number, as text.
        /// </summary>
        public string TransactionTypeId { get; set; }
        public string WardLocationId { get; set; }
        public string RoomBedId { get; set; }
        public string EnteredById { get; set; }
    }
}
