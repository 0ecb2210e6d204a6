namespace BMS.VistaIntegration.VistA
{
    /// <summary>
    /// What a session needs to connect to a VistA.
    /// </summary>
    public class VistAConnectionInfo
    {
        public VistAConnectionInfo(string connectionString, string user, string password)
        {
            this.ConnectionString = connectionString;
            this.User = user;
            this.Password = password;
        }

        public string ConnectionString { get; private set; }
        public string User { get; private set; }
        public string Password { get; private set; }
    }
}
