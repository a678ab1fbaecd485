/*
 * Writes trace, fatal-error and query messages through three log4net loggers. On first use of the
 * class, the static constructor creates or empties a log directory under the user's
 * application-data folder. It then loads the log4net configuration and points each named appender
 * at its own file in that directory.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using System;
using System.Configuration;
using System.IO;

namespace Quatevia.LeddaHad.Common
{
    public class LogManager
    {
        static LogManager()
        {
            try
            {
                // The REP_LOG setting is joined to the folder path as plain text, and the file
                // names are joined the same way, so the setting must supply the separators,
                // including a trailing one.
                String reperLog = Environment.GetFolderPath(

                   Environment.SpecialFolder.ApplicationData

                                        ) + ConfigurationSettings.AppSettings["REP_LOG"];

                if (!Directory.Exists(reperLog))
                    Directory.CreateDirectory(reperLog);
                else
                {
                    // Existing files are deleted, so each run of the process starts with empty
                    // logs.
                    String[] fichiersLogs = Directory.GetFiles(reperLog);

                    foreach (String fichierLog in fichiersLogs)
                    {
                        File.Delete(fichierLog);
                    }
                }

                // Loads log4net settings from the application configuration file; this must run
                // before the loop, which only adjusts the appenders it creates.
                XmlConfigurator.Configure();

                foreach (RollingFileAppender appender in traceLogger.Logger.Repository.GetAppenders())
                {
                    String fichierLog = "";

                     if (appender.Name == "traceAppender")
                        fichierLog = "log-trace.txt";
                    else if (appender.Name == "errorAppender")
                        fichierLog = "log-error.txt";
                    else if (appender.Name == "queryAppender")
                        fichierLog = "log-query.txt";

                    appender.File = reperLog + fichierLog;
                    // Reapplies the options so the appender writes to the new path instead of the
                    // configured one.
                    appender.ActivateOptions();
                 }
            }
            catch (System.Exception exc) { throw exc; }

        }

        /// <summary>
        /// These initializers run before the static constructor body, so traceLogger is already set
        /// when the constructor reads its repository.
        /// </summary>
        private static readonly ILog traceLogger = log4net.LogManager.GetLogger("traceLogger");
		private static readonly ILog errorLogger = log4net.LogManager.GetLogger("errorLogger");
        private static readonly ILog queryLogger = log4net.LogManager.GetLogger("queryLogger");

		public static void trace(String message)
		{
			traceLogger.Debug(message);
		}

		public static void fatal(String message)
		{
			errorLogger.Fatal(message);
		}

        public static void query(String query)
        {
            queryLogger.Info(query);
        }
    }
}
