using System.Collections.Generic;
using BMS.VistaIntegration.FacadeContracts.Admin;

namespace BMS.VistaIntegration.FacadeContracts
{
    /// <summary>
    /// The configuration of a VistA site: how each data type is read from it.
    /// </summary>
    public class VistASite
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public string TimeZone { get; set; }
        /// <summary>
        /// The appSettings key of the site's MDWS endpoint.
        /// </summary>
        public string MdwsEndpointConfigKey { get; set; }
        public IDictionary<VistaDataType, DataRetrieval> DataRetrievalDetails { get; set; }
        public string OdbcConnectionString { get; set; }
        public string OdbcUser { get; set; }
        public string OdbcPassword { get; set; }
    }
}
