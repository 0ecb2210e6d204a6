/*
 * Carries an HL7 ADT patient visit as flat text and date properties; the Translate example
 * deserializes one from XML and serializes visit.ToEntity() as a PatientMovement.
 */
using System;

namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// A patient visit as an HL7 ADT event describes it.
    /// </summary>
    public class PatientVisit
    {
        public string EventType { get; set; }
        public string VisitId { get; set; }
        public string PatientIEN { get; set; }
        public string PatientSSN { get; set; }
        public string PatientFamilyName { get; set; }
        public string PatientGivenName { get; set; }
        public string PatientMiddleInitial { get; set; }
        public string PatientGender { get; set; }
        /// <summary>
        /// Nullable, so a date the visit leaves out stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? PatientDateOfBirth { get; set; }
        public DateTime? AdmissionDateTime { get; set; }
        public DateTime? DischargeDateTime { get; set; }
        public DateTime? RecordedDateTime { get; set; }
        public string AssignedWard { get; set; }
        public string AssignedRoom { get; set; }
        public string AssignedBed { get; set; }
        public string AttendingDoctorIdentifier { get; set; }
    }
}
