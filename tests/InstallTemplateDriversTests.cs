/*
 * Drives InstallTemplateDrivers through the callback interface against a temporary instance folder
 * with Id 7. The install and update hooks must succeed without an exception. OnAfterInstall must
 * start an executable Welcome.exe with "/id 7", and start nothing when that file is missing or not
 * executable.
 */
using Alnotor.Infrastructure;
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Alnotor.Install.Tests
{
    public class InstallTemplateDriversTests
    {
        private readonly TemplateInstallCallbacks callbacks = new InstallTemplateDrivers();
        private readonly AppInstance appInstance = new AppInstance { Folder = Directory.CreateTempSubdirectory().FullName, Id = 7 };
        private readonly AppInstanceSettings appInstanceSettings = new AppInstanceSettings();

        private string WriteWelcome()
        {
            // On Unix the backslash is an ordinary character, so this is one file named
            // bin\Welcome.exe in the instance folder and needs no bin directory.
            string strFileName = Path.Combine(appInstance.Folder, "bin\\Welcome.exe");
            // A shell script that writes its arguments, joined by spaces with a trailing newline,
            // to the args file.
            File.WriteAllText(strFileName, "#!/bin/sh\necho \"$@\" > " + appInstance.Folder + "/args\n");
            return strFileName;
        }

        [Fact]
        public void InstallAllowsEveryFile()
        {
            Assert.True(callbacks.OnBeforeInstall(appInstance, appInstanceSettings, false, out Exception ex));
            Assert.Null(ex);
            Assert.True(callbacks.OnBeforeExtractFile("bin\\Welcome.exe"));
        }

        [Fact]
        public void UpdateSucceeds()
        {
            Assert.True(callbacks.OnBeforeUpdate(appInstance, appInstanceSettings, out Exception ex));
            Assert.Null(ex);
            Assert.True(callbacks.Update(appInstance, appInstanceSettings, out ex));
            Assert.Null(ex);
            callbacks.OnAfterUpdate(appInstance, appInstanceSettings, true, out ex);
            Assert.Null(ex);
        }

        [Fact]
        public void AfterInstallStartsWelcomeWithId()
        {
            File.SetUnixFileMode(WriteWelcome(), UnixFileMode.UserRead | UnixFileMode.UserExecute);
            callbacks.OnAfterInstall(appInstance, appInstanceSettings, false);
            string strArgs = Path.Combine(appInstance.Folder, "args");
            // The process runs on its own, so this polls for up to ten seconds until the args file
            // has content.
            SpinWait.SpinUntil(() => File.Exists(strArgs) && File.ReadAllText(strArgs).Length > 0, 10000);
            Assert.Equal("/id 7\n", File.ReadAllText(strArgs));
        }

        [Fact]
        public void AfterInstallWithoutRunnableWelcomeStartsNothing()
        {
            callbacks.OnAfterInstall(appInstance, appInstanceSettings, false);
            // Written without setting an execute bit, unlike the test above.
            WriteWelcome();
            callbacks.OnAfterInstall(appInstance, appInstanceSettings, false);
            Assert.False(File.Exists(Path.Combine(appInstance.Folder, "args")));
        }
    }
}
