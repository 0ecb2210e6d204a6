using System;
using System.Linq;
using System.Xml.Serialization;

namespace BMS.VistaIntegration.HL7.DataContracts
{
    /// <summary>
    /// All fields are kept as raw strings so that a malformed date or identifier never fails
    /// deserialization. NotifyEvent parses the dates itself and falls back when they are bad. The
    /// XmlElement Order values fix the element sequence a sender must follow.
    /// </summary>
    [Serializable]
    [XmlType(TypeName="HL7Event")]
    public class HL7Event
    {
        /// <summary>
        /// MSH segment, field 4.
        /// Typically this will be in the form 580_Test or 202_NETWORK13.
        /// The numbers in this field identify the VistA the HL7 message originated in.
        /// Note that the Message Service may not know about this VistA, and may not process the message for this reason.
        /// </summary>
        [XmlElement("SendingFacilityIdentifier", Order = 1)]
        public string SendingFacilityIdentifier { get; set; }

        /// <summary>
        /// The IEN of the patient, this will come from the EVN segment, field 2.
        /// It will look similar to 111;DPT(.
        /// </summary>
        [XmlElement("PatientIEN", Order = 2)]
        public string PatientIEN { get; set; }
        /// <summary>
        /// Patient's SSN, comes from PID segment, field 3.
        /// </summary>
        [XmlElement("PatientSSN", Order = 3)]
        public string PatientSSN { get; set; }
        /// <summary>
        /// Patient event type, as given by VistA.
        /// Typical values are in the EVN segment, field 1. Probably of the form A01, A02, A03 or A04.
        /// </summary>
        [XmlElement("EventType", Order = 4)]
        public string EventType { get; set; }
        /// <summary>
        /// Patient's date of birth.
        /// Comes from the PID segment, field 7.
        /// Typical format it will be YYYMMddHHmss-0600, what follows the dash is the UTC bias..
        /// </summary>
        [XmlElement("PatientDateOfBirth", Order = 5)]
        public string PatientDateOfBirth { get; set; }
        /// <summary>
        /// Date of admission for patient.
        /// Comes from PV1 segment, field 44.
        /// Typical format it will be YYYMMddHHmss-0600, what follows the dash is the UTC bias.
        /// </summary>
        [XmlElement("AdmissionDateTime", Order = 6)]
        public string AdmissionDateTime { get; set; }
        /// <summary>
        /// Date of discharge for patient.
        /// Comes from PV1 segment, field 45 or PV1 segment, field 45 for discharges that have yet to happen or cancelled discharges.
        /// Typical format it will be YYYMMddHHmss-0600, what follows the dash is the UTC bias.
        /// </summary>
        [XmlElement("DischargeDateTime", Order = 7)]
        public string DischargeDateTime { get; set; }
        /// <summary>
        /// Date when this record was entered.
        /// Comes from EVN segment, field 6.
        /// Typical format it will be YYYMMddHHmss-0600, what follows the dash is the UTC bias.
        /// </summary>
        [XmlElement("RecordedDateTime", Order = 8)]
        public string RecordedDateTime { get; set; }
    }
}
