/*
 * Stores entities of one type in the back end under the site's Number. Insert skips an entity the
 * LogChecker reports as stored, while Update replaces any stored entity of the same type and IEN.
 */
using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.LogCheckers;
using StandIns;

namespace BMS.VistaWorker2.Writer.Implementation.Concrete
{
    /// <summary>
    /// Stores entities in the back-end database for a site.
    /// </summary>
    public class EntityWriter<T> : IEntityWriter<T> where T : Entity
    {
        private readonly VistASite site;

        public EntityWriter(VistASite site)
        {
            this.site = site;
        }

        public ILogChecker LogChecker { get; set; }

        public void Insert(T entity)
        {
            // LogChecker has to be assigned before the first Insert; NoLogChecker makes every
            // Insert store.
            if (!this.LogChecker.IsLogged(this.site, entity))
            {
                BackEnd.Instance.Store(this.site.Number, entity, false);
            }
        }

        public void Update(T entity)
        {
            BackEnd.Instance.Store(this.site.Number, entity, true);
        }

        public void Dispose()
        {
        }
    }
}
