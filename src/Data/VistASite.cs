/*
 * Identifies the VistA a session reads and a writer stores for; the constructor sets every value
 * once, and the private setters keep them fixed.
 */
namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// The VistA a session reads and a writer writes for.
    /// </summary>
    public class VistASite
    {
        public VistASite(string id, string name, string number, string timeZone, string mdwsEndpointUrl)
        {
            this.Id = id;
            this.Name = name;
            this.Number = number;
            this.TimeZone = timeZone;
            this.MdwsEndpointUrl = mdwsEndpointUrl;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// EntityWriter and DatabaseLogChecker key stored entities by Number, not Id.
        /// </summary>
        public string Number { get; private set; }
        public string TimeZone { get; private set; }
        public string MdwsEndpointUrl { get; private set; }
    }
}
