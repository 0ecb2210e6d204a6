/*
 * Checks that one patient visit converts into a patient movement for an admission and, after the
 * same object is changed, into one for a discharge.
 */
using System;
using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.Translators;
using Xunit;

namespace Tests
{
    public class TranslatorsTests
    {
        [Fact]
        public void ToEntityMakesTheMovementOfAnAdmissionAndADischarge()
        {
            var admitted = new DateTime(2026, 12, 1, 10, 0, 0);
            var discharged = new DateTime(2026, 12, 5, 9, 0, 0);
            var visit = new PatientVisit
            {
                EventType = "a01", PatientIEN = "100", VisitId = "5001", PatientFamilyName = "SMITH", PatientGivenName = "JOHN",
                PatientMiddleInitial = "Q", AdmissionDateTime = admitted, DischargeDateTime = discharged,
                RecordedDateTime = admitted.AddMinutes(5), AssignedRoom = "712", AssignedBed = "B"
            };

            // The lowercase event code "a01" is accepted here and still yields transaction type
            // "1".
            PatientMovement admission = visit.ToEntity();
            Assert.Equal("1", admission.TransactionTypeId);
            Assert.Equal(admitted, admission.EnteredOnDateTime);
            // DateTime takes the recorded time, five minutes after admission, while
            // EnteredOnDateTime takes the admission time.
            Assert.Equal(admitted.AddMinutes(5), admission.DateTime);
            Assert.Equal("SMITH,JOHN Q", admission.Patient.Name);
            Assert.Equal("712-B", admission.RoomBedId);

            // The same visit object is reused, so the discharge result differs only through these
            // two changed fields.
            visit.EventType = "A03";
            visit.PatientGivenName = null;
            PatientMovement discharge = visit.ToEntity();
            Assert.Equal("3", discharge.TransactionTypeId);
            Assert.Equal(discharged, discharge.EnteredOnDateTime);
            // With the given name null, the middle initial "Q" is dropped too, leaving only the
            // family name.
            Assert.Equal("SMITH", discharge.Patient.Name);
        }
    }
}
