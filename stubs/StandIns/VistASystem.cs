// Stand-in for the VistA systems and their MDWS and Caché ODBC access. The XML file that the
// appSetting "VistADataFile" names holds each VistA, found by its address (an MDWS endpoint URL
// or an ODBC connection string), with its patients, appointments, orders and movements; the
// queries filter them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.VistA;

namespace StandIns
{
    /// <summary>
    /// One VistA and its records.
    /// </summary>
    public class VistASystem : IVistAQuery
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<VistASystem>), new XmlRootAttribute("VistAs"));

        [XmlAttribute]
        public string Address { get; set; }

        [XmlElement("Patient")]
        public List<Patient> Patients { get; set; }

        [XmlElement("Appointment")]
        public List<PatientAppointment> Appointments { get; set; }

        [XmlElement("Order")]
        public List<OrderAction> Orders { get; set; }

        [XmlElement("Movement")]
        public List<PatientMovement> Movements { get; set; }

        /// <summary>
        /// Reads the VistA at that address from the data file; fails when no VistA is there.
        /// </summary>
        public static VistASystem Connect(string address)
        {
            var vista = ((List<VistASystem>)DataFile.Read("VistADataFile", Serializer)).FirstOrDefault(v => !String.IsNullOrEmpty(address) && v.Address == address);
            if (vista == null)
            {
                throw new InvalidOperationException("No VistA answers at '" + address + "'.");
            }

            return vista;
        }

        public Patient GetPatientByIen(string ien)
        {
            return this.Patients.FirstOrDefault(p => p.IEN == ien);
        }

        public IList<PatientAppointment> GetPatientAppointments(DateTime? startDate, DateTime? endDate, string patientIen, IEnumerable<string> clinicIens)
        {
            return this.Appointments.Where(a => a.PatientIEN == patientIen && InRange(a.AppointmentDateTime, startDate, endDate)
                && (clinicIens == null || clinicIens.Contains(a.ClinicIEN))).ToList();
        }

        public IList<OrderAction> GetOrderActions(DateTime? startDate, DateTime? endDate, string patientIen, IEnumerable<string> orderableItemNames)
        {
            return this.Orders.Where(o => o.PatientIEN == patientIen && InRange(o.DateTimeOrdered, startDate, endDate)
                && (orderableItemNames == null || orderableItemNames.Contains(o.OrderableItemName))).ToList();
        }

        public PatientMovement GetPatientMovement(string patientIen, DateTime dateTime, MovementTransactionType transactionType)
        {
            PatientMovement movement = this.Movements.FirstOrDefault(m => m.PatientId == patientIen && m.DateTime == dateTime
                && m.TransactionTypeId == ((int)transactionType).ToString());
            if (movement != null)
            {
                movement.Patient = this.GetPatientByIen(patientIen);
            }

            return movement;
        }

        private static bool InRange(DateTime date, DateTime? startDate, DateTime? endDate)
        {
            return (startDate == null || date >= startDate) && (endDate == null || date <= endDate);
        }
    }
}
