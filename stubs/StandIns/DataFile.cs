// Part of the stand-ins for VistA and the back end: their XML data files.
using System;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;

namespace StandIns
{
    /// <summary>
    /// Reads and writes a stand-in's data file, named by an appSetting relative to the program's folder.
    /// </summary>
    public static class DataFile
    {
        public static object Read(string appSettingKey, XmlSerializer serializer)
        {
            using (var reader = File.OpenRead(PathOf(appSettingKey)))
            {
                return serializer.Deserialize(reader);
            }
        }

        public static void Write(string appSettingKey, XmlSerializer serializer, object data)
        {
            using (var writer = File.Create(PathOf(appSettingKey)))
            {
                serializer.Serialize(writer, data);
            }
        }

        private static string PathOf(string appSettingKey)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[appSettingKey]);
        }
    }
}
