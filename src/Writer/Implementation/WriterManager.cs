/*
 * Remembers the site given to Open and hands it to every writer made afterwards, so Open must come
 * before MakeEntityWriter or writers get a null site.
 */
using BMS.VistaIntegration.Data;
using BMS.VistaWorker2.Writer.Implementation.Concrete;

namespace BMS.VistaWorker2.Writer.Implementation
{
    /// <summary>
    /// Makes the entity writers of the opened site.
    /// </summary>
    public class WriterManager : IWriterManager
    {
        private VistASite site;

        public void Open(VistASite site)
        {
            this.site = site;
        }

        public IEntityWriter<T> MakeEntityWriter<T>() where T : Entity
        {
            // Each call makes a new writer; a later Open changes only writers made after it.
            return new EntityWriter<T>(this.site);
        }
    }
}
