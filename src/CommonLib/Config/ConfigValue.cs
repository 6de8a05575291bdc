/*
 * Application settings live here as public fields with defaults, stored in a JSON file. InitConfig
 * reads the file and deserializes it with Json.NET. It falls back to a default instance when
 * parsing yields null or any step throws, logging the exception in the throwing case. It always
 * records the path in m_FileName. SaveConfig writes the whole object back to that recorded path,
 * so it must follow InitConfig or an explicit assignment of m_FileName.
 */
using CommonLib.LOG;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace CommonLib.Config
{
    public class ConfigValue
    {
        /// <summary>
        /// Composite format string with three placeholders, {0} to {2}, to be filled by
        /// string.Format.
        /// </summary>
        public string WaveFilePath = @"D:\WAV_Data\card{0}\line{1}\FIFO{2}.wav";
        public int SaveSampleTimeSecond  = 15 ;
        public int PerSampleTimeSecond = 60;
        public int removeFileBeforeDays = 60;
        public TimeSpan spitTime = new TimeSpan(0, 1, 0);
        /// <summary>
        /// Public, so it is also serialized to and read from the JSON; InitConfig overwrites
        /// whatever value was loaded.
        /// </summary>
        public string m_FileName = string.Empty;
        public double maxSaveDay = 10.0;
        public int CardDataErrorRestMinutes = 5;
        public string IOCardIP = "192.168.1.187";
        public ushort IOCardPort = 50000;
        public class CardInfo
        {
            public string HostName = string.Empty;
            public bool Enable = false;
            public int FileCnt = 3;
            /// <summary>
            /// Four rows of six values, each defaulting to 1.0.
            /// </summary>
            public double[][] threashold = new double[][] { 
                         new double[] {1.0,1.0,1.0,1.0,1.0,1.0 },new double[]{ 1.0,1.0,1.0,1.0,1.0,1.0 },
                          new double[] {1.0,1.0,1.0,1.0,1.0,1.0 },new double[]{ 1.0,1.0,1.0,1.0,1.0,1.0 } };
        }


        public InfluxDBServer InflexDBServers = new InfluxDBServer();

        public class InfluxDBServer
        {
            public string DBName = "OnSite";
            public string URL = "http://127.0.0.1:8086";
            public string User = "admin";
            public string Password = "admin";
            public string tokening = string.Empty;
            public string ProxyUri = string.Empty;
            public ushort ProxyPort = 0;
        }
        public List<CardInfo> cardInfos = new List<CardInfo>();

        public ConfigValue()
        {
            // A single space, not a usable path, until InitConfig or a caller replaces it.
            m_FileName = " ";
        }

        public static ConfigValue InitConfig(string FileName)
        {
            // Created before the try so a failed read or parse still returns a default instance
            // rather than null.
            ConfigValue config = new ConfigValue();
            try
            {
                string strValue = System.IO.File.ReadAllText(FileName);
                config = JsonConvert.DeserializeObject<ConfigValue>(strValue);
                // Json.NET returns null for input such as an empty file or the literal null, so
                // defaults are substituted.
                if (config == null)
                    config = new ConfigValue();
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a missing or malformed file silently yields
                // defaults.
                LogStorage.Logs.Add( LogLevel.Error,  ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                // Runs even after a failure, so a later SaveConfig creates the file at the
                // requested path.
                config.m_FileName = FileName;
            }
            return config;

        }
        public void SaveConfig()
        {
            try
            {
                // One member a line; the values themselves are written as they are.
                string strValue = JsonConvert.SerializeObject(this, Formatting.Indented);
                // Trace entry containing the full serialized text of every field.
                LogStorage.Logs.Add(LogLevel.Trace, "保存配置" + strValue);
                System.IO.File.WriteAllText(m_FileName, strValue);
            }
            catch (Exception ex)
            {

                // Write failures, such as a bad path or no permission, are logged and not
                // rethrown.
                LogStorage.Logs.Add(LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }
        }
    }
}
