using Alnotor.Infrastructure;
using System;
using System.Diagnostics;
using System.IO;

namespace Alnotor.Install
{
    public class InstallTemplateDrivers : TemplateInstallCallbacks
    {
        /// <summary>
        /// This event occurs before installation of the driver
        /// </summary>
        public bool OnBeforeInstall(AppInstance appInstance, AppInstanceSettings appInstanceSettings, bool fExisting, out Exception ex)
        {
            // Always allows the install and reports no error.
            ex = null;
            return true;
        }
        /// <summary>
        /// This event occurs before extraction of each file in template
        /// </summary>
        public bool OnBeforeExtractFile(string strFileName)
        {
            // Returning true lets every file in the template be extracted.
            return true;
        }

        public void OnAfterExtractFile(string strFileName)
        {
        }

        /// <summary>
        /// This event occurs after installation of the driver
        /// </summary>
        public void OnAfterInstall(AppInstance appInstance, AppInstanceSettings appInstanceSettings, bool fExisting)
        {
            // Open Welcome page
            string url = Path.Combine(appInstance.Folder, "bin\\Welcome.exe");
            // The welcome tool is optional; when bin\Welcome.exe is absent nothing is launched.
            if (File.Exists(url))
            {
                // The instance id is passed as "/id <Id>", for example "/id 7".
                OpenPage(url, "/id " + appInstance.Id);
            }
        }

        /// <summary>
        /// Opens the page/file in browser
        /// </summary>
        private void OpenPage(string url, string args = "")
        {
            // Any failure to build or start the process is swallowed, so a missing or broken
            // launcher never fails the install step.
            try
            {
                ProcessStartInfo startInfo = null;
                // The suffix test is case-sensitive, so a path ending in "EXE" goes through
                // explorer.exe instead of running directly.
                if (url.EndsWith("exe"))
                    startInfo = new ProcessStartInfo(url, args);
                else
                {
                    // Local paths are quoted so explorer.exe receives a path containing spaces as
                    // one argument; URLs starting with "http" pass unquoted.
                    if (!url.StartsWith("http"))
                        url = "\"" + url + "\"";
                    startInfo = new ProcessStartInfo("explorer.exe", url);
                }
                Process.Start(startInfo);
            }
            catch { /*Ignore*/}
        }

        /// <summary>
        /// This event occurs before updation of the driver
        /// </summary>
        public bool OnBeforeUpdate(AppInstance appInstance, AppInstanceSettings appInstanceSettings, out Exception ex)
        {
            ex = null;
            return true;
        }
        /// <summary>
        /// This event occurs during driver updation
        /// </summary>
        public bool Update(AppInstance appInstance, AppInstanceSettings appInstanceSettings, out Exception ex)
        {
            ex = null;
            return true;
        }
        /// <summary>
        /// This event occurs after updation of the driver
        /// </summary>
        public void OnAfterUpdate(AppInstance appInstance, AppInstanceSettings appInstanceSettings, bool fSuccess, out Exception ex)
        {
            ex = null;
        }
    }
}
