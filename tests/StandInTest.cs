using System;
using System.IO;
using System.Linq;

namespace JALMENO.LED.Tests
{
    /// <summary>
    /// Each test starts from the stand-in's EQ2008_Dll_Set.ini in the output folder, with empty
    /// cards, and reads what the cards received from the stand-in's report file.
    /// </summary>
    public abstract class StandInTest : IDisposable
    {
        protected readonly string strReportFile = Path.GetTempFileName();

        protected StandInTest()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Environment.SetEnvironmentVariable("EQ2008_REPORT", strReportFile);
            Led2008.ReloadIniFile();
        }

        /// <summary>
        /// The report lines that start with the given prefix, such as "card 1: program 0 area".
        /// </summary>
        protected string[] Report(string strPrefix)
        {
            return File.ReadAllLines(strReportFile).Where(r => r.StartsWith(strPrefix)).ToArray();
        }

        public void Dispose()
        {
            File.Delete(strReportFile);
        }
    }
}
