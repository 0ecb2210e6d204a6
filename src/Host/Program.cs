using System;
using System.ServiceModel;
using System.Threading;
using BMS.VistaIntegration.HL7.ServiceImplementation;

namespace BMS.VistaIntegration.Host
{
    /// <summary>
    /// Hosts the HL7 service as App.config sets it up, until the process is killed.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var host = new ServiceHost(typeof(HL7OperationsCore));
            host.Open();
            foreach (var endpoint in host.Description.Endpoints)
            {
                Console.WriteLine("Listening at " + endpoint.Address);
            }

            Thread.Sleep(Timeout.Infinite);
        }
    }
}
