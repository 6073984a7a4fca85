// The settings of the gateway client (read by Service's constructor): the address of the gateway's web
// service. The application's config file (applicationSettings, section WebApplication1.Properties.Settings)
// sets it; the default is only a place holder on this machine.
namespace WebApplication1.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/Service.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string WebApplication1_cn_online_gateway_Service {
            get {
                return ((string)(this["WebApplication1_cn_online_gateway_Service"]));
            }
        }
    }
}
