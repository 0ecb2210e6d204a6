using BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.LogCheckers
{
    /// <summary>
    /// Finds no entity stored already.
    /// </summary>
    public class NoLogChecker : ILogChecker
    {
        public bool IsLogged(VistASite site, Entity entity)
        {
            return false;
        }
    }
}
