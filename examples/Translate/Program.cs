using System;
using System.IO;
using System.Xml.Serialization;
using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.Translators;

namespace Translate
{
    /// <summary>
    /// Reads the PatientVisit XML file named on the command line and prints its PatientMovement as XML.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            PatientVisit visit;
            using (var reader = File.OpenText(args[0]))
            {
                visit = (PatientVisit)new XmlSerializer(typeof(PatientVisit)).Deserialize(reader);
            }

            new XmlSerializer(typeof(PatientMovement)).Serialize(Console.Out, visit.ToEntity());
            Console.WriteLine();
        }
    }
}
