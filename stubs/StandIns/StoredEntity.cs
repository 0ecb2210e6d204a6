// Part of the back-end stand-in: an entity stored in its database.
using System.Xml.Serialization;
using BMS.VistaIntegration.Data;

namespace StandIns
{
    /// <summary>
    /// An entity and the number of the site it was stored for.
    /// </summary>
    public class StoredEntity
    {
        [XmlAttribute]
        public string Site { get; set; }

        [XmlElement(typeof(Patient)), XmlElement(typeof(PatientAppointment)), XmlElement(typeof(OrderAction)), XmlElement(typeof(PatientMovement))]
        public Entity Entity { get; set; }

        public bool IsSame(string site, Entity entity)
        {
            return this.Site == site && this.Entity.GetType() == entity.GetType() && this.Entity.IEN == entity.IEN;
        }
    }
}
