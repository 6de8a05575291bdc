/*
 * Wraps log4net for the rest of the library. Setup builds a configuration in code: a size-rolled
 * file appender plus a memory appender on the root logger, at Info level. Without Setup, the
 * Logger property loads an XML configuration the first time Error logging is found disabled. That
 * XML file is named after the entry assembly and is copied from log4net.config in the current
 * directory when it is missing. WriteLine, ErrorLine and FatalLine swallow every exception, so
 * logging never propagates failures to callers.
 */
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using log4net.Config;
using log4net;
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace CommonLib.LOG
{
    public static class CLog4NetParser
    {
        private static ILog m_Logger = null;
        private static void InitLog4net()
        {
            try
            {
                Assembly assembly = Assembly.GetEntryAssembly();
                // No entry assembly, as in some hosted or unmanaged-start scenarios, leaves
                // log4net unconfigured.
                if (assembly == null) return;
                string log4FileName = assembly.GetName().Name;
                log4FileName = log4FileName +  "_log4net.config";
                if (!File.Exists(log4FileName))
                {

                    string logtemp = Path.Combine(Environment.CurrentDirectory, "log4net.config");
                    if (File.Exists(logtemp))
                    {
                        File.Copy(logtemp, log4FileName);
                    }
                    else
                    {
                        // Caught just below and shown in a message box, so a missing template
                        // blocks on a dialog instead of propagating.
                        throw new Exception(log4FileName + " Not Found ,Please Copy log4net.config ");
                    }
                }
                FileInfo fileInfo = new FileInfo(log4FileName);
                log4net.Config.XmlConfigurator.Configure(fileInfo);

            }
            catch (Exception ex)
            {
                m_Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
            }

        }
        /// <summary>
        /// Must run before the first logging call, otherwise the Logger property falls back to the
        /// XML configuration.
        /// </summary>
        public static void Setup(string ExeName)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();

            PatternLayout patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "%date [%thread] %-5level %logger - %message%newline";
            patternLayout.ActivateOptions();

            RollingFileAppender roller = new RollingFileAppender();
            // The log is truncated at startup rather than appended to; with Size rolling, files
            // are cut at 10MB and at most 5 older files are kept.
            roller.AppendToFile = false;
            roller.File = string.Format("Log\\{0}.log", ExeName);
            roller.Layout = patternLayout;
            roller.MaxSizeRollBackups = 5;
            roller.MaximumFileSize = "10MB";
            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            // False lets the roll counter form part of the active file's name instead of keeping
            // one fixed name.
            roller.StaticLogFileName = false;
            roller.ActivateOptions();
            hierarchy.Root.AddAppender(roller);
            // Keeps logged events in process memory alongside the file.
            MemoryAppender memory = new MemoryAppender();
            memory.ActivateOptions();
            hierarchy.Root.AddAppender(memory);
            // Info threshold, so Debug calls are dropped while Error stays enabled.
            hierarchy.Root.Level = log4net.Core.Level.Info;
            // Marks the repository configured, which makes IsErrorEnabled true and stops the
            // Logger property from loading the XML file.
            hierarchy.Configured = true;
        }

        private static ILog Logger
        {
            get
            {
                if (m_Logger == null)
                {
                    m_Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }
                // Error is disabled when the repository has no configuration, so the XML load is
                // retried on every access until a configuration enables Error.
                if (!m_Logger.IsErrorEnabled)
                {
                    InitLog4net();
                }
                return m_Logger;
            }
        }

        public static void WriteLine(string message)
        {
            try
            {
                Logger.Info(message);
            }
            catch (Exception)
            {
            }
        }
        public static void ErrorLine(string message)
        {
            try
            {
                Logger.Error(message);
            }
            catch (Exception)
            {
            }
        }
        public static void FatalLine(string message)
        {
            try
            {
                Logger.Fatal(message);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Returns the path of the first FileAppender found across all repositories
        /// (RollingFileAppender derives from it), or null when none exists.
        /// </summary>
        public static string GetFileName()
        {
            log4net.Repository.ILoggerRepository[] repositories = LogManager.GetAllRepositories();
            for (int i = 0; i < repositories.Length; i++)
            {
                log4net.Appender.IAppender[] appenders = repositories[i].GetAppenders();
                for (int j = 0; j < appenders.Length; j++)
                {
                    FileAppender tmpAppender = appenders[j] as FileAppender;
                    if (tmpAppender != null)
                    {
                        return tmpAppender.File;
                    }
                }
            }
            return null;
        }

        public static void ProcessInfo()
        {
            System.Diagnostics.Process p = System.Diagnostics.Process.GetCurrentProcess();
            // Byte counts divided by 1024², shown with two decimals; for example, 52428800 bytes
            // prints 50.00.
            WriteLine("Private MemorySize : " + (p.PrivateMemorySize64 / (1024.0 * 1024.0)).ToString("F2") + " [MByte]");
            WriteLine("Virtual MemorySize : " + (p.VirtualMemorySize64 / (1024.0 * 1024.0)).ToString("F2") + " [MByte]");
        }
        /// <summary>
        /// Emits one message at each level, then logs a NullReferenceException at Info and the
        /// exception from Method2 at Error; the Debug line is dropped under Setup's Info threshold.
        /// </summary>
        public static void Method1()
        {
            Logger.Info("这是 Info() 方法，用于记录【消息】。");
            Logger.Debug("这是 Debug() 方法，用于记录【调试】消息。");
            Logger.Warn("这是 Warn() 方法，用于记录【警告】消息。");
            Logger.Error("这是 Error() 方法，用于记录【异常】消息。");
            Logger.Fatal("这是 Fatal() 方法，用于记录【严重错误】消息。");
            try
            {
                string s = null;
                // Calling an instance method on null throws NullReferenceException here.
                s = s.ToString();
            }
            catch (Exception ex)
            {

                Logger.Info(ex);
            }
            try
            {
                Method2();
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
            }

        }

        public static void Method2()
        {
            throw new Exception("方法2 抛出自定义异常");
        }
    }
}
