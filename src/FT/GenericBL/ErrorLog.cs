/*
 * Appends one timestamped line per error to the file named by the ErrorLogFile setting, creating
 * its folder when needed.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace FT.GenericBL
{
    public static class ErrorLog
    {
        private static readonly object objLock = new object();

        public static void WriteLog(string strPage, string strMethod, bool bStackTraceStatus, Exception ex)
        {
            // With the stack-trace setting on, ex.ToString() adds the exception type and stack
            // trace; otherwise only the message is written.
            WriteLog(strPage, strMethod, bStackTraceStatus ? ex.ToString() : ex.Message);
        }

        public static void WriteLog(string strPage, string strMethod, string strMessage)
        {
            string strLogFile = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["ErrorLogFile"]);
            // The lock keeps concurrent requests in this process from interleaving lines;
            // CreateDirectory does nothing when the folder already exists.
            lock (objLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strLogFile));
                File.AppendAllText(strLogFile, DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + " " + strPage + " " +
                                               strMethod + ": " + strMessage + Environment.NewLine);
            }
        }
    }
}
