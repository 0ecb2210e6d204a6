using System;
using System.Collections.Generic;
using BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.VistA
{
    /// <summary>
    /// The queries of an opened VistA. A null date or list does not filter.
    /// </summary>
    public interface IVistAQuery
    {
        Patient GetPatientByIen(string ien);

        IList<PatientAppointment> GetPatientAppointments(DateTime? startDate, DateTime? endDate, string patientIen, IEnumerable<string> clinicIens);

        IList<OrderAction> GetOrderActions(DateTime? startDate, DateTime? endDate, string patientIen, IEnumerable<string> orderableItemNames);

        /// <summary>
        /// The patient's movement of that type at that time, with its patient; null when there is none.
        /// </summary>
        PatientMovement GetPatientMovement(string patientIen, DateTime dateTime, MovementTransactionType transactionType);
    }
}
