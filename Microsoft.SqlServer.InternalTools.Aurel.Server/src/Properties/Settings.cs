// The settings of the release client (read by ReleaseService's constructor): the address of the release web
// service. The application's config file (applicationSettings, section Microsoft.SqlServer.InternalTools.Aurel.Server.Properties.Settings)
// sets it; the default is only a place holder on this machine.
namespace Microsoft.SqlServer.InternalTools.Aurel.Server.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ReleaseService.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string MonitoringService_RoqIntakeWebservice_ReleaseService {
            get {
                return ((string)(this["MonitoringService_RoqIntakeWebservice_ReleaseService"]));
            }
        }
    }
}
