/*
 * Exposes the configuration and ADT services; both return the same BackEnd.Instance over its data
 * file.
 */
using StandIns;

namespace BMS.Facade
{
    /// <summary>
    /// The back end's services.
    /// </summary>
    public static class FacadeManager
    {
        public static IConfigurationOperations ConfigurationInterface
        {
            get { return BackEnd.Instance; }
        }

        public static IADTOperations ADTInterface
        {
            get { return BackEnd.Instance; }
        }
    }
}
