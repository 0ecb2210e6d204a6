using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using BMS.Facade;
using BMS.ServicesWrapper.EIS;
using BMS.ServicesWrapper.Security;
using BMS.Utils;
using BMS.VistaIntegration.FacadeContracts;
using BMS.VistaIntegration.FacadeContracts.Admin;
using BMS.VistaIntegration.Cache;
using BMS.VistaIntegration.Mdws;
using BMS.VistaIntegration.VistA;
using BMS.VistaWorker2.Writer;
using BMS.VistaWorker2.Writer.Implementation;
using InfoWorld.HL7.ITS;
using InfoWorld.Tracing;
using BMS.VistaIntegration.HL7.DataContracts;
using System.Xml.Serialization;
using System.IO;

namespace BMS.VistaIntegration.HL7.ServiceImplementation
{
    /// <summary>
    /// Common operations to use across services
    /// </summary>
    public abstract class HL7OperationsBase
    {
        /// <summary>
        /// The WriterManagers indexed by ID
        /// </summary>
        private Dictionary<int, IWriterManager> writerManagers;

        /// <summary>
        /// VistA Site settings indexed by ID
        /// </summary>
        private Dictionary<int, VistASite> siteConfigurations;

        /// <summary>
        /// Gets all WriterManagers
        /// </summary>
        public Dictionary<int, IWriterManager> WriterManagers
        {
            // This is created lazily and never locked. It is kept per service instance, so each
            // session caches its own writers.
            get
            {
                if (this.writerManagers == null)
                {
                    this.writerManagers = new Dictionary<int, IWriterManager>();
                }

                return this.writerManagers;
            }
        }

        /// <summary>
        /// Gets all SiteConfigurations.
        /// </summary>
        public Dictionary<int, VistASite> SiteConfigurations
        {
            // This is created lazily and never cleared, so a changed site configuration is only
            // seen by a new service instance.
            get
            {
                if (this.siteConfigurations == null)
                {
                    this.siteConfigurations = new Dictionary<int, VistASite>();
                }

                return this.siteConfigurations;
            }
        }
        
        /// <summary>
        /// Tries to open a connection to a VistA.
        /// </summary>
        /// <param name="dataType">The data type assciated with the requested call.</param>
        /// <param name="facilityIdentifier">The identifier of the VistA facility 'Site #:NNN', wher NNN is the facility number.</param>
        /// <returns>If able to aquire a location, return an IVistASession object; otherwise returns null.</returns>
        public IVistASession GetVistASession(VistaDataType dataType, string facilityIdentifier)
        {
            // The result is null when the identifier is not an integer or the site is not
            // configured. Callers treat null as "drop the event".
            VistASite vista = this.GetSiteConfiguration(facilityIdentifier);
            if (vista == null)
            {
                return null;
            }

            // Check to make sure there is an appropriate configuration
            if (!vista.DataRetrievalDetails.ContainsKey(dataType))
            {
                Tracer.TraceMessage("Received an event from the VistA with number " + facilityIdentifier + 
                    ". The message was not processed because no appropriate configuration (" + dataType.ToString() + ") for this VistA was found.");
                return null;
            }

            // Check to see if this dataType is HL7Enabled
            DataRetrieval vistaDRM = vista.DataRetrievalDetails[dataType];

            // The selected IVistASessionFactory based on the configuration
            IVistASessionFactory sessionFactory = null;
            // The generic connection info
            VistAConnectionInfo info = null;
            
            // The site number comes from EIS here, while GetWriterManager uses vista.Number. The
            // two sessions are built from different sources for the same field.
            BMS.Facade.Data.VistaSite siteInfo = EISFactory.InstanceFromWCF.GetVistaSite(new II(SecurityFactory.InstanceWindows.GetCurrentDomain(), vista.Id));

            // The MDWS endpoint is looked up in appSettings by key. A missing key yields a null
            // endpoint rather than an error.
            BMS.VistaIntegration.Data.VistASite service = new BMS.VistaIntegration.Data.VistASite(vista.Id, vista.Name, siteInfo.Number, vista.TimeZone, System.Configuration.ConfigurationManager.AppSettings[vista.MdwsEndpointConfigKey]);

            // If the data retrieval is through web services and is HL7 Enabled, create an MDWS session factory
            if (vistaDRM.DataRetrievalMethod == DataRetrievalMethod.DOT_NET_WEB_SERVICES && vistaDRM.IsHL7Enabled)
            {
                // The MDWS sessions need no connection info, so Open receives null.
                sessionFactory = new MdwsVistASessionFactory();
                info = null;
            }
            else if (vistaDRM.DataRetrievalMethod == DataRetrievalMethod.CACHE_ODBC && vistaDRM.IsHL7Enabled)
            {
                // If Cache is enabled and the call is HL7 Enabled, create a Cache session factory
                sessionFactory = new CacheVistASessionFactory();
                // Cache ODBC needs explicit credentials taken from the site configuration.
                info = new VistAConnectionInfo(vista.OdbcConnectionString, vista.OdbcUser, vista.OdbcPassword);
            }

            // Reached when retrieval is not HL7-enabled or uses another method. The event is then
            // silently skipped.
            if (sessionFactory == null)
            {
                return null;
            }
            IVistASession session = sessionFactory.MakeVistASession(service);
            // The caller owns the opened session and must dispose it. NotifyEvent does this in its
            // finally block; a session that fails to open is disposed here.
            try
            {
                session.Open(info);// All the information required to connect to the VistA is passed here
            }
            catch
            {
                session.Dispose();
                throw;
            }

            return session;
        }

        /// <summary>
        /// Given facility number, returns the configuration that corresponds to the facility.
        /// </summary>
        /// <param name="facilityIdentifier">The identifier of the VistA facility "Site #:NNN', where NNN is the facility number.</param>
        /// <returns>Returns a VistASite object with the configuration of the VistA.</returns>
        public VistASite GetSiteConfiguration(string facilityIdentifier)
        {
            // 4/11/2011 -- Perf Optimization
            DateTime enterTime = DateTime.UtcNow;
            if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), enterTime);
            // 4/11/2011 -- Perf Optimization

            try
            {
                int siteId = 0;
                // The identifier must be a plain integer such as "580". A value like "580_Test"
                // fails the parse and returns null.
                if (!int.TryParse(facilityIdentifier, out siteId))
                {
                    return null;
                }
                // A cache hit skips the remote configuration call. Only successful lookups are
                // cached, so unknown sites are queried again on every event.
                if (this.SiteConfigurations.ContainsKey(siteId))
                {
                    return this.SiteConfigurations[siteId];
                }

                String currentDomain = SecurityFactory.InstanceWindows.GetCurrentDomain();
                var sites = FacadeManager.ConfigurationInterface.GetVistaSites(currentDomain);
                // Sites are matched by comparing their Number string with the parsed integer's
                // text. A leading zero in the configured number would therefore never match.
                var localSite = sites.FirstOrDefault(vs => vs.Number == siteId.ToString());

                if (localSite == null)
                {
                    Tracer.TraceMessage("Received an ADT event from the VistA with number " + siteId + ". The message was not processed because no configuration for this VistA was found.");
                    return null;
                }

                // Add throws on a duplicate key. That is safe only because each instance handles
                // one call at a time.
                this.SiteConfigurations.Add(siteId, localSite);
                return localSite;
            }
            finally
            {
                // 4/11/2011 -- Perf Optimization
                if (IWTrace.IsExitEnabled) IWTrace.Exit(MethodInfo.GetCurrentMethod(), DateTime.UtcNow, enterTime);
                // 4/11/2011 -- Perf Optimization
            }
        }

        /// <summary>
        /// Tries to open a connection to a VistA.
        /// </summary>
        /// <param name="facilityIdentifier">The identifier of the VistA facility "Site #:NNN', where NNN is the facility number.</param>
        /// <returns>If able to aquire a location, return an IVistASessionWriterManager object; otherwise returns null.</returns>
        public IWriterManager GetWriterManager(string facilityIdentifier)
        {
            // 4/11/2011 -- Perf Optimization
            DateTime enterTime = DateTime.UtcNow;
            if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), enterTime);
            // 4/11/2011 -- Perf Optimization

            try
            {
                int siteId = 0;
                if (!int.TryParse(facilityIdentifier, out siteId))
                {
                    return null;
                }

                IWriterManager writerManager = null;
                if (this.WriterManagers.ContainsKey(siteId))
                {
                    writerManager = this.WriterManagers[siteId];
                }
                else
                {
                    // The writer is created before the site check, so when the site is unknown it
                    // is discarded unopened.
                    writerManager = new WriterManagerFactory().MakeWriter();

                    VistASite vista = this.GetSiteConfiguration(facilityIdentifier);
                    if (vista == null)
                    {
                        return null;
                    }

                    BMS.VistaIntegration.Data.VistASite service = new BMS.VistaIntegration.Data.VistASite(vista.Id, vista.Name, vista.Number, vista.TimeZone, System.Configuration.ConfigurationManager.AppSettings[vista.MdwsEndpointConfigKey]);

                    writerManager.Open(service);
                    // The writer is cached only after Open succeeds. A failure in Open leaves
                    // nothing cached, and the next event retries.
                    this.WriterManagers.Add(siteId, writerManager);
                }
                return writerManager;
            }
            finally
            {
                // 4/11/2011 -- Perf Optimization
                if (IWTrace.IsExitEnabled) IWTrace.Exit(MethodInfo.GetCurrentMethod(), DateTime.UtcNow, enterTime);
                // 4/11/2011 -- Perf Optimization
            }
        }

        /// <summary>
        /// Serializes an HL7 event object into an XML string.
        /// </summary>
        /// <param name="hl7Event">The hl7Event that we wish to serialize</param>
        /// <returns>The serialized string</returns>
        public string GetHL7EventString(HL7Event hl7Event)
        {
            StringBuilder eventStringBuilder = new StringBuilder();

            using (TextWriter eventTextWriter = new StringWriter(eventStringBuilder))
            {
                // Serializing this type lets the full event be logged when it cannot be stored.
                XmlSerializer eventSerializer = new XmlSerializer(typeof(HL7Event));
                eventSerializer.Serialize(eventTextWriter, hl7Event);

                return eventStringBuilder.ToString();
            }
        }
    }
}
