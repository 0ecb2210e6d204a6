using System;

namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// A patient's appointment in a VistA clinic.
    /// </summary>
    public class PatientAppointment : Entity
    {
        public string PatientIEN { get; set; }
        public string ClinicIEN { get; set; }
        public DateTime AppointmentDateTime { get; set; }
        public DateTime DateAppointmentMade { get; set; }
    }
}
