using BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.LogCheckers
{
    /// <summary>
    /// Tells a writer whether an entity is stored for the site already.
    /// </summary>
    public interface ILogChecker
    {
        bool IsLogged(VistASite site, Entity entity);
    }
}
