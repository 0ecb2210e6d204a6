/*
 * Drives HL7OperationsCore.NotifyEvent, either directly or through a WCF channel, and then checks
 * the back end's data file. xUnit builds a new instance per test, so the constructor restores
 * backend.xml from data/backend.xml before each one and every test starts from the same data.
 * Stored reads that file back as type-and-IEN strings in file order, and the assertions depend on
 * that order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using BMS.Facade;
using BMS.Utils;
using BMS.VistaIntegration.HL7.DataContracts;
using BMS.VistaIntegration.HL7.ServiceContracts;
using BMS.VistaIntegration.HL7.ServiceImplementation;
using Xunit;

namespace Tests
{
    /// <summary>
    /// NotifyEvent over the sample data of stubs/data, from a fresh copy of the back end's file each time.
    /// </summary>
    public class HL7OperationsCoreTests
    {
        /// <summary>
        /// Stored reads this path directly instead of going through BackEnd, so it sees each write
        /// the service made.
        /// </summary>
        private static readonly string BackEndFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backend.xml");

        public HL7OperationsCoreTests()
        {
            // Overwrite is true because the previous test leaves the file behind, and File.Copy
            // would throw without it.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "backend.xml"), BackEndFile, true);
        }

        /// <summary>
        /// Each row gives the event type, the admission time, the expected stored order and
        /// movement, the act type, and the act's expected CreationDate.
        /// </summary>
        [Theory]
        [InlineData("A01", "20261201100000-0600", "OrderAction 12", "PatientMovement 31", ActType.Admission, "2026-12-01T10:00:00")]
        [InlineData("A02", "20261203080000", "OrderAction 14", "PatientMovement 32", ActType.Transfer, "2026-12-03T08:00:00")]
        public void AdmissionAndTransferThroughTheServiceStoreTheNewestOrderAndTheMovement(string eventType, string admission, string order, string movement, ActType actType, string actTime)
        {
            using (var host = new ServiceHost(typeof(HL7OperationsCore)))
            {
                host.Open();
                // The client uses BasicHttpBinding, so the first endpoint configured for the
                // service must accept it.
                var factory = new ChannelFactory<IHL7Operations>(new BasicHttpBinding(), host.Description.Endpoints[0].Address);
                factory.CreateChannel().NotifyEvent(Event("580", eventType, "100", admission, null));
                factory.Close();
            }

            // The order is checked too, because Stored keeps file order and BackEnd.Store appends.
            Assert.Equal(new[] { order, movement }, Stored());
            // Store records an act for each stored movement with CreationDate set to
            // movement.DateTime, so querying SSN 666000100 at facility 580 returns the movement's
            // time.
            Assert.Equal(DateTime.Parse(actTime), FacadeManager.ADTInterface.GetLastAct("666000100", actType, "580").CreationDate);
        }

        [Fact]
        public void DischargeStoresTheNewestAppointmentSinceTheAdmissionTheOrderAndTheMovement()
        {
            var service = new HL7OperationsCore();
            service.NotifyEvent(Event("580", "A01", "100", "20261201100000", null));
            // The same instance handles the discharge, which carries only DischargeDateTime.
            service.NotifyEvent(Event("580", "A03", "100", null, "20261205120000"));

            Assert.Equal(new[] { "OrderAction 12", "PatientMovement 31", "PatientAppointment 3", "OrderAction 15", "PatientMovement 33" }, Stored());
        }

        [Fact]
        public void DischargeWithoutARecordedAdmissionStillStoresTheAppointmentTheOrderAndTheMovement()
        {
            // Nothing is admitted first, yet the expected entries equal the discharge half of the
            // previous test's list.
            new HL7OperationsCore().NotifyEvent(Event("580", "A03", "100", null, "20261205120000"));

            Assert.Equal(new[] { "PatientAppointment 3", "OrderAction 15", "PatientMovement 33" }, Stored());
        }

        [Fact]
        public void PatientEditUpdatesThePatientReadThroughCacheOdbc()
        {
            var service = new HL7OperationsCore();
            service.NotifyEvent(Event("612", "A04", "200", null, null));
            // The second identical A04 still leaves one Patient 200; a replacing Store first
            // removes entries with the same site, type and IEN.
            service.NotifyEvent(Event("612", "A04", "200", null, null));

            Assert.Equal(new[] { "Patient 200" }, Stored());
        }

        /// <summary>
        /// The rows cover a facility with a suffix, an unknown facility, an event type outside the
        /// other tests, and an A01 at site 612.
        /// </summary>
        [Theory]
        [InlineData("580_Test", "A01")]
        [InlineData("999", "A01")]
        [InlineData("580", "A08")]
        [InlineData("612", "A01")]
        public void EventsOfUnknownFacilitiesOrTypesOrOfSitesWithoutHL7RetrievalStoreNothing(string facility, string eventType)
        {
            new HL7OperationsCore().NotifyEvent(Event(facility, eventType, "100", "20261201100000", null));

            Assert.Empty(Stored());
        }

        [Fact]
        public void AnEventWithoutDatesStoresNoMovementAndTracesTheEvent()
        {
            var log = new StringWriter();
            var listener = new TextWriterTraceListener(log);
            // Trace.Listeners is process-wide, so the listener is removed after flushing to keep
            // later tests from writing into this log.
            Trace.Listeners.Add(listener);
            HL7Event hl7Event = Event("580", "A01", "100", "2026-12-01", null);
            // The admission date is not in the digit form the other tests use, and
            // RecordedDateTime cannot be parsed; the test expects only the order to be stored.
            hl7Event.RecordedDateTime = "unknown";
            new HL7OperationsCore().NotifyEvent(hl7Event);
            listener.Flush();
            Trace.Listeners.Remove(listener);

            Assert.Equal(new[] { "OrderAction 12" }, Stored());
            // The traced text holds the event as XML, including the raw RecordedDateTime element.
            Assert.Contains("<RecordedDateTime>unknown</RecordedDateTime>", log.ToString());
        }

        [Fact]
        public void TheSameAdmissionTwiceStoresItsMovementOnce()
        {
            // Two separate service instances, so the single movement can only come from the back
            // end's stored data, not from instance state.
            new HL7OperationsCore().NotifyEvent(Event("580", "A01", "100", "20261201100000", null));
            new HL7OperationsCore().NotifyEvent(Event("580", "A01", "100", "20261201100000", null));

            Assert.Equal(new[] { "OrderAction 12", "PatientMovement 31" }, Stored());
        }

        /// <summary>
        /// The SSN is 666000 followed by the IEN, so IEN 100 gives 666000100, the SSN that
        /// GetLastAct is asked about; dates are HL7-style strings or null.
        /// </summary>
        private static HL7Event Event(string facility, string eventType, string patientIen, string admission, string discharge)
        {
            return new HL7Event
            {
                SendingFacilityIdentifier = facility, EventType = eventType, PatientIEN = patientIen, PatientSSN = "666000" + patientIen,
                PatientDateOfBirth = "19400101000000", AdmissionDateTime = admission, DischargeDateTime = discharge
            };
        }

        /// <summary>
        /// Each entity stored in the back end, as its type and IEN.
        /// </summary>
        private static string[] Stored()
        {
            // StoredEntity's XmlElement mapping names each Stored element's first child after the
            // entity type, so an entry reads like "PatientMovement 31".
            return XDocument.Load(BackEndFile).Root.Elements("Stored").Select(s => s.Elements().First())
                .Select(e => e.Name.LocalName + " " + e.Element("IEN").Value).ToArray();
        }
    }
}
