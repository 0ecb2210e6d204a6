/*
 * Builds a patient movement record from a VistA patient visit, copying identity, ward, room-bed
 * and staff fields and nesting a Patient made from the visit's demographics. The visit's event
 * type then picks which visit timestamp becomes the entry time and which movement transaction type
 * is recorded.
 */
using System;
using System.Linq;
using System.Reflection;
using BMS.Utils;
using BMS.VistaIntegration.Data;
using InfoWorld.Tracing;

namespace BMS.VistaIntegration.Translators
{
    /// <summary>
    /// The classes that do the conversions from Facade to VistAIntegration and vice versa
    /// </summary>
    public static class Translators
    {
        /// <summary>
        /// Preconditions: RecordedDateTime must have a value, and EventType must not be null, or
        /// the conversion throws. The patient name joins family and given names as "FAMILY,GIVEN",
        /// adding " M" when a middle initial exists, and is just the family name when the given
        /// name is empty. Room and bed join with a dash, so room 12 and bed A give "12-A".
        /// </summary>
        public static PatientMovement ToEntity(this BMS.VistaIntegration.Data.PatientVisit patientVisit)
        {
            // 4/11/2011 -- Perf Optimization
            DateTime enterTime = DateTime.UtcNow;
            if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), enterTime);
            // The finally block still writes the exit trace when a missing date value throws
            // inside the conversion.
            try
            {
                // 4/11/2011 -- Perf Optimization

                Data.PatientMovement facadePatientMovement = new PatientMovement
                {
                    PatientId = patientVisit.PatientIEN,
                    DateTime = patientVisit.RecordedDateTime.Value,
                    WardLocationId = patientVisit.AssignedWard,
                    RoomBedId = String.Format("{0}-{1}", patientVisit.AssignedRoom, patientVisit.AssignedBed),
                    EnteredById = patientVisit.AttendingDoctorIdentifier,
                    IEN = patientVisit.VisitId,                    
                    Patient = new Patient()
                    {
                        Name = (String.IsNullOrEmpty(patientVisit.PatientGivenName)) ?
                            patientVisit.PatientFamilyName :
                            patientVisit.PatientFamilyName + "," + patientVisit.PatientGivenName + ((String.IsNullOrEmpty(patientVisit.PatientMiddleInitial)) ? "" : " " + patientVisit.PatientMiddleInitial),
                        IEN = patientVisit.PatientIEN,                        
                        DateOfBirth = patientVisit.PatientDateOfBirth,
                        Sex = (!String.IsNullOrEmpty(patientVisit.PatientGender)) ? (char?)patientVisit.PatientGender[0] : null,
                        SocialSecurityNumber = patientVisit.PatientSSN
                    }
                };

                // The comparison ignores case, so "a01" also matches. Any other type, A04
                // included, leaves EnteredOnDateTime and TransactionTypeId unset.
                if (patientVisit.EventType.Equals("A01", StringComparison.InvariantCultureIgnoreCase))
                {
                    facadePatientMovement.EnteredOnDateTime = patientVisit.AdmissionDateTime.Value;
                    // Casting the enum to decimal and appending "" stores its numeric value as
                    // text, so a member valued 1 becomes "1".
                    facadePatientMovement.TransactionTypeId = (decimal)MovementTransactionType.Admission + "";
                }
                else if (patientVisit.EventType.Equals("A02", StringComparison.InvariantCultureIgnoreCase))
                {
                    facadePatientMovement.EnteredOnDateTime = patientVisit.AdmissionDateTime.Value;
                    facadePatientMovement.TransactionTypeId = (decimal)MovementTransactionType.Transfer + "";
                }
                else if (patientVisit.EventType.Equals("A03", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Discharges take their entry time from DischargeDateTime, which must have a
                    // value here.
                    facadePatientMovement.EnteredOnDateTime = patientVisit.DischargeDateTime.Value;
                    facadePatientMovement.TransactionTypeId = (decimal)MovementTransactionType.Discharge + "";
                }            
            
                return facadePatientMovement;
            }
            finally
            {
                // 4/11/2011 -- Perf Optimization
                if (IWTrace.IsExitEnabled) IWTrace.Exit(MethodInfo.GetCurrentMethod(), DateTime.UtcNow, enterTime);
                // 4/11/2011 -- Perf Optimization
            }
        }        

    }
}
