// Stand-in for the back end behind BMS.Facade and BMS.ServicesWrapper: its configuration, ADT,
// EIS and EVS services and its database. The XML file that the appSetting "BackEndDataFile" names
// holds the VistA site configurations, the EVS concepts, the acts and the stored entities. Each
// call reads the file; each change writes it back.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BMS.Facade;
using BMS.Facade.Data;
using BMS.ServicesWrapper.EIS;
using BMS.ServicesWrapper.EVS;
using BMS.Utils;
using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.FacadeContracts.Admin;
using InfoWorld.EVS.CTSMAPI;
using InfoWorld.HL7.ITS;
using VistASite = BMS.VistaIntegration.FacadeContracts.VistASite;

namespace StandIns
{
    /// <summary>
    /// The back end's services over the contents of its data file.
    /// </summary>
    [XmlRoot("BackEnd")]
    public class BackEnd : IConfigurationOperations, IADTOperations, IEISOperations, IEVSOperations
    {
        public static readonly BackEnd Instance = new BackEnd();

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(BackEnd), IgnoreDataRetrievalDetails());

        [XmlElement("Site")]
        public List<SiteRecord> Sites { get; set; }

        [XmlElement("Concept")]
        public List<CDWithProperties> Concepts { get; set; }

        [XmlElement("Act")]
        public List<ActRecord> Acts { get; set; }

        [XmlElement("Stored")]
        public List<StoredEntity> Stored { get; set; }

        public IList<VistASite> GetVistaSites(string domain)
        {
            List<SiteRecord> sites = Load().Sites;
            sites.ForEach(s => s.DataRetrievalDetails = s.Retrievals.ToDictionary(r => r.DataType, r => (DataRetrieval)r));
            return sites.ToList<VistASite>();
        }

        public Act GetLastAct(string patientSsn, ActType actType, string facility)
        {
            return Load().Acts.Where(a => a.PatientSsn == patientSsn && a.Type == actType && a.Facility == facility)
                .OrderByDescending(a => a.CreationDate).FirstOrDefault();
        }

        public VistaSite GetVistaSite(II id)
        {
            return Load().Sites.Where(s => s.Id == id.extension).Select(s => new VistaSite { Number = s.Number }).FirstOrDefault();
        }

        public IList<CDWithProperties> SearchConcepts(string codePrefix)
        {
            return Load().Concepts.Where(c => c.code.StartsWith(codePrefix)).ToList();
        }

        public bool IsStored(string site, Entity entity)
        {
            return Load().Stored.Any(s => s.IsSame(site, entity));
        }

        /// <summary>
        /// Stores the entity for the site, in place of the one with its IEN when replacing. A movement
        /// also records its act.
        /// </summary>
        public void Store(string site, Entity entity, bool replace)
        {
            BackEnd data = Load();
            if (replace)
            {
                data.Stored.RemoveAll(s => s.IsSame(site, entity));
            }

            data.Stored.Add(new StoredEntity { Site = site, Entity = entity });
            var movement = entity as PatientMovement;
            if (movement != null)
            {
                data.Acts.Add(new ActRecord { Type = (ActType)int.Parse(movement.TransactionTypeId), CreationDate = movement.DateTime, PatientSsn = movement.Patient.SocialSecurityNumber, Facility = site });
            }

            DataFile.Write("BackEndDataFile", Serializer, data);
        }

        private static BackEnd Load()
        {
            return (BackEnd)DataFile.Read("BackEndDataFile", Serializer);
        }

        private static XmlAttributeOverrides IgnoreDataRetrievalDetails()
        {
            var overrides = new XmlAttributeOverrides();
            overrides.Add(typeof(VistASite), "DataRetrievalDetails", new XmlAttributes { XmlIgnore = true });
            return overrides;
        }
    }
}
