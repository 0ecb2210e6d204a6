// Part of the back-end stand-in: a VistA site configuration as its data file holds it.
using System.Collections.Generic;
using System.Xml.Serialization;
using BMS.VistaIntegration.FacadeContracts;

namespace StandIns
{
    /// <summary>
    /// A site configuration with its data retrievals as a list.
    /// </summary>
    public class SiteRecord : VistASite
    {
        [XmlElement("Retrieval")]
        public List<RetrievalRecord> Retrievals { get; set; }
    }
}
