// Example host doing the installer's part.
using Alnotor.Infrastructure;
using System;
using System.IO;

namespace Alnotor.Install.Example
{
    /// <summary>
    /// Reads args[0] as the source folder, args[1] as the instance folder, args[2] as the instance
    /// id and an optional args[3] of "update".
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            TemplateInstallCallbacks callbacks = new InstallTemplateDrivers();
            AppInstance appInstance = new AppInstance { Folder = Path.GetFullPath(args[1]), Id = int.Parse(args[2]) };
            AppInstanceSettings appInstanceSettings = new AppInstanceSettings();
            // Update mode copies no files and only runs the update hooks.
            if (args.Length > 3 && args[3] == "update")
            {
                // && makes Update run only after OnBeforeUpdate returns true, while OnAfterUpdate
                // is told the outcome either way.
                bool fSuccess = callbacks.OnBeforeUpdate(appInstance, appInstanceSettings, out _) && callbacks.Update(appInstance, appInstanceSettings, out _);
                callbacks.OnAfterUpdate(appInstance, appInstanceSettings, fSuccess, out _);
                Console.WriteLine(fSuccess ? "updated instance " + appInstance.Id : "update refused");
                return;
            }
            // Taken before any copying, so both install hooks learn whether the folder existed
            // beforehand.
            bool fExisting = Directory.Exists(appInstance.Folder);
            if (!callbacks.OnBeforeInstall(appInstance, appInstanceSettings, fExisting, out Exception ex))
            {
                Console.WriteLine("install refused: " + ex?.Message);
                return;
            }
            foreach (string strPath in Directory.GetFiles(args[0], "*", SearchOption.AllDirectories))
            {
                // Hooks see paths relative to the source, so source/bin/a.dll becomes bin/a.dll,
                // written with the platform separator.
                string strFileName = Path.GetRelativePath(args[0], strPath);
                if (callbacks.OnBeforeExtractFile(strFileName))
                {
                    string strTarget = Path.Combine(appInstance.Folder, strFileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                    // Overwrites files already in the instance folder.
                    File.Copy(strPath, strTarget, true);
                    callbacks.OnAfterExtractFile(strFileName);
                    Console.WriteLine("extracted " + strFileName);
                }
            }
            // Runs even if every file was skipped.
            callbacks.OnAfterInstall(appInstance, appInstanceSettings, fExisting);
            Console.WriteLine("installed instance " + appInstance.Id + " in " + appInstance.Folder);
        }
    }
}
