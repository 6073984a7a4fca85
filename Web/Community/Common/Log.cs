// The site's log: one line a call, in App_Data/log/yyyyMMdd.log under the application's folder.
using System;
using System.IO;

namespace Common
{
    public static class Log
    {
        private static readonly object sync = new object();

        public static void WriteLog(string message)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "log");
            lock (sync)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                    DateTime.Now.ToString("HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
    }
}
