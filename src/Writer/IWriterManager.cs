using BMS.VistaIntegration.Data;

namespace BMS.VistaWorker2.Writer
{
    /// <summary>
    /// Makes the writers that store a VistA site's entities in the back end.
    /// </summary>
    public interface IWriterManager
    {
        void Open(VistASite site);

        IEntityWriter<T> MakeEntityWriter<T>() where T : Entity;
    }
}
