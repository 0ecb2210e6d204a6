namespace BMS.VistaWorker2.Writer.Implementation
{
    /// <summary>
    /// Makes writer managers.
    /// </summary>
    public class WriterManagerFactory
    {
        public IWriterManager MakeWriter()
        {
            return new WriterManager();
        }
    }
}
