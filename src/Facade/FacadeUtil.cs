using System.Collections.Generic;
using BMS.ServicesWrapper.EVS;
using InfoWorld.EVS.CTSMAPI;

namespace BMS.Facade
{
    /// <summary>
    /// Helpers over the back end's services.
    /// </summary>
    public static class FacadeUtil
    {
        /// <summary>
        /// The EVS orderable-item concepts of an act type: those whose code begins with the type, as
        /// in "ADM_ADMIT PATIENT".
        /// </summary>
        public static IList<CDWithProperties> GetOrderableItemByType(string type, IEVSOperations evs)
        {
            return evs.SearchConcepts(type + "_");
        }
    }
}
