using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BMS.Facade;
using BMS.ServicesWrapper.EVS;
using BMS.Utils;
using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.FacadeContracts.Admin;
using BMS.VistaIntegration.HL7.DataContracts;
using BMS.VistaIntegration.HL7.ServiceContracts;
using BMS.VistaIntegration.LogCheckers;
using BMS.VistaIntegration.VistA;
using BMS.VistaWorker2.Writer;
using BMS.VistaWorker2.Writer.Implementation.Concrete;
using InfoWorld.EVS.CTSMAPI;
using InfoWorld.HL7.ITS;
using InfoWorld.Tracing;
using System.ServiceModel;
using Act = BMS.Facade.Data.Act;

namespace BMS.VistaIntegration.HL7.ServiceImplementation
{
    /// <summary>
    /// Methods that serve HL7 purposes
    /// </summary>
    [ServiceBehavior( InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true, IgnoreExtensionDataObject = true)]
    public class HL7OperationsCore: HL7OperationsBase, IHL7Operations
    {
        #region IHL7Operations Members

        /// <summary>
        /// The message service will call this method when events from the VistA arrive.
        /// </summary>
        /// <param name="hl7Event">The event object containing all the information.</param>
        public void NotifyEvent(HL7Event hl7Event)
        {
            // 4/11/2011 -- Perf Optimization
            DateTime enterTime = DateTime.UtcNow;
            IVistASession vistASession = null;
            if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), enterTime);
            // 4/11/2011 -- Perf Optimization

            try
            {

                // Events from unknown or non-numeric facilities end here without any trace
                // message.
                IWriterManager writerManager = this.GetWriterManager(hl7Event.SendingFacilityIdentifier);
                if (writerManager == null)
                {
                    return;
                }

                ActType actType = ActType.NoActivity;
                MovementTransactionType mvTranType = MovementTransactionType.NoActivity;
                string actTypeString = null;
                bool isDischarge = false;

                CultureInfo provider = CultureInfo.InvariantCulture;
                // zzz accepts an offset with a colon, such as "-06:00". A compact offset like
                // "-0600" fails this pattern and also fails format2, so such a value ends
                // unparsed.
                const string format1 = "yyyyMMddHHmmsszzz";
                const string format2 = "yyyyMMddHHmmss";
                bool patientBirthDateParsed = false;
                bool admissionDateParsed = false;
                
                DateTime patientBirthDate;
                DateTimeOffset admissionDate = DateTimeOffset.UtcNow;
                

                // Sanity check the dates coming in
                if (!(patientBirthDateParsed = DateTime.TryParseExact(hl7Event.PatientDateOfBirth, format1, provider, DateTimeStyles.None, out patientBirthDate)))
                {
                    patientBirthDateParsed = DateTime.TryParseExact(hl7Event.PatientDateOfBirth, format2, provider, DateTimeStyles.None, out patientBirthDate);
                }

                VistaIntegration.LogCheckers.NoLogChecker logChecker = new VistaIntegration.LogCheckers.NoLogChecker();




                switch (hl7Event.EventType)
                {
                    // When admitting, the appropriate supported workflow sub 100 workflow for the received HL7 event is 100 -- Patient Admission/Update.
                    case "A01":
                        // Admitting the patient requires ADT
                        actType = ActType.Admission;
                        // Get the type, used for pat movement and to raise the right event from ADTInterface
                        actTypeString = "ADM";
                        // We want to validate against patient movement
                        mvTranType = MovementTransactionType.Admission;
                        // The admission time is used both for transfers and for admissions. A
                        // discharge uses the discharge time instead.
                        if (!(admissionDateParsed = DateTimeOffset.TryParseExact(hl7Event.AdmissionDateTime, format1, provider, DateTimeStyles.None, out admissionDate)))
                        {
                            admissionDateParsed = DateTimeOffset.TryParseExact(hl7Event.AdmissionDateTime, format2, provider, DateTimeStyles.None, out admissionDate);
                        }
                        break;

                    // When transferring the patient, the appropriate supported workflow sub 100 workflow for the received HL7 event is 100 -- Patient Admission/Update.
                    case "A02":
                        // Transfering the patient requires transfer
                        actType = ActType.Transfer;
                        // Get the type, used for pat movement and to raise the right event from ADTInterface
                        actTypeString = "TRF";
                        // We want to validate against patient movement
                        mvTranType = MovementTransactionType.Transfer;
                        if (!(admissionDateParsed = DateTimeOffset.TryParseExact(hl7Event.AdmissionDateTime, format1, provider, DateTimeStyles.None, out admissionDate)))
                        {
                            admissionDateParsed = DateTimeOffset.TryParseExact(hl7Event.AdmissionDateTime, format2, provider, DateTimeStyles.None, out admissionDate);
                        }
                        break;

                    // When discharging the patient, the appropriate supported workflow sub 100 workflow for the received HL7 event is 102 -- Patient Discharge/Update or 101 -- Patient Discharge.  
                    case "A03":
                        // Discharging the patient requires discharge
                        actType = ActType.Discharge;
                        // The discharge path also stores the newest appointment since the last
                        // admission.
                        isDischarge = true;
                        // Get the type, used for pat movement and to raise the right event from ADTInterface
                        actTypeString = "DIS";
                        // We want to validate against patient movement
                        mvTranType = MovementTransactionType.Discharge;
                        if (!(admissionDateParsed = DateTimeOffset.TryParseExact(hl7Event.DischargeDateTime, format1, provider, DateTimeStyles.None, out admissionDate)))
                        {
                            admissionDateParsed = DateTimeOffset.TryParseExact(hl7Event.DischargeDateTime, format2, provider, DateTimeStyles.None, out admissionDate);
                        }
                        break;

                    // The appropriate supported workflow sub 100 workflow for the received HL7 event is 103 -- Patient Edit.
                    case "A04":
                        // No ADT required
                        actType = ActType.NoActivity;// NoActivity symbolizes PG 21, where there is no ADT in DSS
                        break;
                    default:
                        // Event types other than A01 to A04 are ignored. They open no session and
                        // write nothing.
                        return;

                }

                // The recorded time is the fallback. For A04 it is the only source, although that
                // path never uses it.
                if (!admissionDateParsed)
                {
                    if (!(admissionDateParsed = DateTimeOffset.TryParseExact(hl7Event.RecordedDateTime, format1, provider, DateTimeStyles.None, out admissionDate)))
                    {
                        admissionDateParsed = DateTimeOffset.TryParseExact(hl7Event.RecordedDateTime, format2, provider, DateTimeStyles.None, out admissionDate);
                    }
                }

                if (actType == ActType.NoActivity)
                {
                    // A04 (patient edit) needs only patient data, so it uses the patient-resource
                    // configuration. A site may enable one configuration without the other.
                    vistASession = this.GetVistASession(VistaDataType.SELECT_PATIENT_RESOURCE, hl7Event.SendingFacilityIdentifier);
                }
                else
                {
                    vistASession = this.GetVistASession(VistaDataType.SELECT_ADMIT_DISCHARGE_TRANSFER, hl7Event.SendingFacilityIdentifier);
                }
                if (vistASession == null)
                {
                    return;
                }

                var query = vistASession.MakeQuery();

                if (actType == ActType.NoActivity)
                {
                    Patient patient = query.GetPatientByIen(hl7Event.PatientIEN);

                    if (patient == null)
                    {
                        Tracer.TraceMessage("Error! An HL7 event concerning patient with SSN " + hl7Event.PatientSSN + " was received. The patient wasn't found in VistA though.)");
                        return;
                    }

                    using (var patientWriter = writerManager.MakeEntityWriter<Patient>())
                    {
                        patientWriter.LogChecker = logChecker;
                        patientWriter.Update(patient);
                    }

                    return;
                }
                else if (isDischarge)
                {
                    // Without a recorded admission, as without its date, the search has no start.
                    Act lastAdmission = FacadeManager.ADTInterface.GetLastAct(hl7Event.PatientSSN, ActType.Admission, hl7Event.SendingFacilityIdentifier);

                    // The one-second offset keeps the boundary record from being fetched again.
                    // For example, an admission at 10:00:00 queries from 10:00:01.
                    IList<PatientAppointment> appointments = query.GetPatientAppointments((lastAdmission?.CreationDate + TimeSpan.FromSeconds(1)), null, hl7Event.PatientIEN, null);
                    if (appointments != null && appointments.Count > 0)
                    {
                        // Only the appointment made most recently is stored. Extra appointments
                        // are only traced.
                        PatientAppointment lastPatientAppointment = appointments.OrderByDescending(pa => pa.DateAppointmentMade).First();

                        using (var patientAppointment = writerManager.MakeEntityWriter<PatientAppointment>())
                        {
                            patientAppointment.LogChecker = logChecker;
                            patientAppointment.Insert(lastPatientAppointment);
                        }
                    }
                    if (appointments != null && appointments.Count > 1)
                    {
                        Tracer.TraceMessage("Two or more patient appointments were found since the last HL7 VistA synchronization, there is an underlying error.");
                    }
                }

                Act lastAct = FacadeManager.ADTInterface.GetLastAct(hl7Event.PatientSSN, actType, hl7Event.SendingFacilityIdentifier);

                var orderableItems = FacadeUtil.GetOrderableItemByType(actTypeString, EVSFactory.InstanceFromWCF);

                var nameDecendents = new List<string>();
                foreach (CDWithProperties orderableItem in orderableItems)
                {
                    string code = orderableItem.code;
                    // The suffix after the last underscore is kept. For example, "X_Y_ABC" yields
                    // "ABC". A code without an underscore is kept whole.
                    string mncp = code.Substring(code.LastIndexOf('_') + 1);
                    if (!nameDecendents.Contains(mncp))
                    {
                        nameDecendents.Add(mncp);
                    }
                }

                // When there is no prior act and no birth date, this fixed early date makes the
                // search cover the whole history.
                DateTime dateSince = new DateTime(1870, 12, 31);

                if ((lastAct != null) && (lastAct.CreationDate.HasValue))
                {
                    // The one-second offset excludes the act already recorded.
                    dateSince = ((DateTime)lastAct.CreationDate) + TimeSpan.FromSeconds(1);
                }
                else if ((lastAct == null) && (patientBirthDateParsed))
                {
                    dateSince = patientBirthDate;
                }

                var orders = query.GetOrderActions(dateSince, null, hl7Event.PatientIEN, nameDecendents);

                if (orders != null && orders.Count > 0)
                {
                    // Only the newest order is written, and any others are only traced.
                    OrderAction lastOrder = orders.OrderByDescending(oa => oa.DateTimeOrdered).First();

                    using (var orderWriter = writerManager.MakeEntityWriter<OrderAction>())
                    {
                        orderWriter.LogChecker = logChecker;
                        orderWriter.Insert(lastOrder);
                    }
                }
                if (orders != null && orders.Count > 1)
                {
                    Tracer.TraceMessage("Two or more order actions were found since the last HL7 VistA synchronization, there is an underlying error.");
                }

                // Required to validate against patient movements for existence of equivalent data
                if (!admissionDateParsed)
                {
                    Tracer.TraceMessage("The received ADT event has no creation date. The data will not be saved. Event: " + this.GetHL7EventString(hl7Event));
                    return;
                }

                PatientMovement movement = query.GetPatientMovement(hl7Event.PatientIEN, admissionDate.DateTime, mvTranType);

                if (movement == null)
                {
                    return;
                }

                using (var movementWriter = writerManager.MakeEntityWriter<PatientMovement>())
                {
                    // Movements use a database log checker, while the other entities use
                    // NoLogChecker.
                    movementWriter.LogChecker = new DatabaseLogChecker();

                    movementWriter.Insert(movement);
                }
            }
            finally
            {
                // The session is disposed on every path, including early returns. The cached
                // writer manager stays open.
                if (vistASession != null)
                {
                    vistASession.Dispose();
                }

                // 4/11/2011 -- Perf Optimization
                if (IWTrace.IsExitEnabled) IWTrace.Exit(MethodInfo.GetCurrentMethod(), DateTime.UtcNow, enterTime);
            }
            // 4/11/2011 -- Perf Optimization
        }

        #endregion
    }
}
