/*
 * Writes log4net messages prefixed with the calling method's name, either to the "Logger" logger
 * or to the "NotificationLogger" logger. The compiler fills in that name unless a caller passes
 * one explicitly.
 */
using log4net;
using System;
using System.Runtime.CompilerServices;

namespace LoginContext.Helper
{
    public class Logger
    {
        static Logger()
        {
            // Set once per process before Configure, so the XML configuration can use todayDate;
            // the value does not change while the process runs.
            log4net.GlobalContext.Properties["todayDate"] = DateTime.Now.ToString("dd_MM_yyyy");
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// Records only the outer exception's message and stack trace; inner exceptions are not
        /// written.
        /// </summary>
        public static void Exception(Exception Ex, [CallerMemberName] string Method = "Method Name")
        {
            ILog log = log4net.LogManager.GetLogger("Logger");
            log.Error("Exception in method : " + Method + Environment.NewLine + "Message : " + Ex.Message + Environment.NewLine + "StackTrace : " + Ex.StackTrace);
        }
        public static void Warning(string Message, [CallerMemberName] string Method = "Method Name")
        {
            ILog log = log4net.LogManager.GetLogger("Logger");
            log.Warn("Warning in method : " + Method + Environment.NewLine + "Message : " + Message);
        }
        public static void Error(string Message, [CallerMemberName] string Method = "Method Name")
        {
            ILog log = log4net.LogManager.GetLogger("Logger");
            log.Error("Error in method : " + Method + Environment.NewLine + "Message : " + Message);
        }
        /// <summary>
        /// The Notification methods write to a separate logger name, so the configuration can route
        /// them to their own appenders.
        /// </summary>
        public static void NotificationWarning(string Message, [CallerMemberName] string Method = "Method Name")
        {
            ILog log = log4net.LogManager.GetLogger("NotificationLogger");
            log.Warn("Warning in method : " + Method + Environment.NewLine + "Message : " + Message);
        }
        public static void NotificationError(string Message, [CallerMemberName] string Method = "Method Name")
        {
            ILog log = log4net.LogManager.GetLogger("NotificationLogger");
            log.Error("Error in method : " + Method + Environment.NewLine + "Message : " + Message);
        }
    }
}
