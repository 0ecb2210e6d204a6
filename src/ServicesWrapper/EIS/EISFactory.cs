using StandIns;

namespace BMS.ServicesWrapper.EIS
{
    /// <summary>
    /// Gives the EIS service.
    /// </summary>
    public static class EISFactory
    {
        public static IEISOperations InstanceFromWCF
        {
            get { return BackEnd.Instance; }
        }
    }
}
