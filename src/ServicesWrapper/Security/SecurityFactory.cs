using System;

namespace BMS.ServicesWrapper.Security
{
    /// <summary>
    /// Tells who the service runs as.
    /// </summary>
    public class SecurityFactory
    {
        public static SecurityFactory InstanceWindows
        {
            get { return new SecurityFactory(); }
        }

        /// <summary>
        /// The current Windows domain.
        /// </summary>
        public string GetCurrentDomain()
        {
            return Environment.UserDomainName;
        }
    }
}
