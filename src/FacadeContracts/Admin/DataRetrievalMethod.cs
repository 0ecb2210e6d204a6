namespace BMS.VistaIntegration.FacadeContracts.Admin
{
    /// <summary>
    /// The ways to read a VistA.
    /// </summary>
    public enum DataRetrievalMethod
    {
        DOT_NET_WEB_SERVICES,
        CACHE_ODBC
    }
}
