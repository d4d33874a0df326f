// Stand-in for the installer host's Alnotor.Infrastructure types.
using System;

namespace Alnotor.Infrastructure
{
    public interface TemplateInstallCallbacks
    {
        bool OnBeforeInstall(AppInstance appInstance, AppInstanceSettings appInstanceSettings, bool fExisting, out Exception ex);
        bool OnBeforeExtractFile(string strFileName);
        void OnAfterExtractFile(string strFileName);
        void OnAfterInstall(AppInstance appInstance, AppInstanceSettings appInstanceSettings, bool fExisting);
        bool OnBeforeUpdate(AppInstance appInstance, AppInstanceSettings appInstanceSettings, out Exception ex);
        bool Update(AppInstance appInstance, AppInstanceSettings appInstanceSettings, out Exception ex);
        void OnAfterUpdate(AppInstance appInstance, AppInstanceSettings appInstanceSettings, bool fSuccess, out Exception ex);
    }

    public class AppInstance
    {
        public string Folder { get; set; }
        public int Id { get; set; }
    }

    public class AppInstanceSettings
    {
    }
}
