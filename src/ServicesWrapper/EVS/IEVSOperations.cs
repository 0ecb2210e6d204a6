using System.Collections.Generic;
using InfoWorld.EVS.CTSMAPI;

namespace BMS.ServicesWrapper.EVS
{
    /// <summary>
    /// The EVS vocabulary service.
    /// </summary>
    public interface IEVSOperations
    {
        IList<CDWithProperties> SearchConcepts(string codePrefix);
    }
}
