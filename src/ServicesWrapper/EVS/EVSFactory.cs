using StandIns;

namespace BMS.ServicesWrapper.EVS
{
    /// <summary>
    /// Gives the EVS service.
    /// </summary>
    public static class EVSFactory
    {
        public static IEVSOperations InstanceFromWCF
        {
            get { return BackEnd.Instance; }
        }
    }
}
