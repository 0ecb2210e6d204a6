using BMS.VistaIntegration.Data;
using StandIns;

namespace BMS.VistaIntegration.LogCheckers
{
    /// <summary>
    /// Asks the back-end database whether the entity, by its IEN, is stored for the site already.
    /// </summary>
    public class DatabaseLogChecker : ILogChecker
    {
        public bool IsLogged(VistASite site, Entity entity)
        {
            return BackEnd.Instance.IsStored(site.Number, entity);
        }
    }
}
