using System.ServiceModel;
using BMS.VistaIntegration.HL7.DataContracts;

namespace BMS.VistaIntegration.HL7.ServiceContracts
{
    /// <summary>
    /// Contains message implementations for HL7 events
    /// </summary>
    [ServiceContract]
    [XmlSerializerFormat]
    public interface IHL7Operations
    {
        /// <summary>
        /// The message that processes events coming from the VistA
        /// </summary>
        /// <param name="hl7Event">The event object containing all the information.</param>
        [OperationContract(Action = "*", Name = "NotifyEvent")]
        [XmlSerializerFormat]
        void NotifyEvent(HL7Event hl7Event);
    }
}
