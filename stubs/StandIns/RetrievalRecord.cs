// Part of the back-end stand-in: how a site reads one data type, as its data file holds it.
using System.Xml.Serialization;
using BMS.VistaIntegration.FacadeContracts.Admin;

namespace StandIns
{
    /// <summary>
    /// A data retrieval with the data type it is for.
    /// </summary>
    public class RetrievalRecord : DataRetrieval
    {
        [XmlAttribute]
        public VistaDataType DataType { get; set; }
    }
}
