/*
 * Holds a VistA patient's identity; BackEnd.Store takes a movement's act PatientSsn from its
 * Patient's SocialSecurityNumber.
 */
using System;

namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// A VistA patient.
    /// </summary>
    public class Patient : Entity
    {
        public string Name { get; set; }
        public string SocialSecurityNumber { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public char? Sex { get; set; }
    }
}
