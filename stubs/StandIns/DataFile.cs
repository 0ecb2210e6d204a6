// Part of the stand-ins for VistA and the back end: where their XML data files are.
using System;
using System.Configuration;
using System.IO;

namespace StandIns
{
    /// <summary>
    /// Finds a stand-in's data file from the appSetting that names it, relative to the program's folder.
    /// </summary>
    public static class DataFile
    {
        public static string PathOf(string appSettingKey)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[appSettingKey]);
        }
    }
}
