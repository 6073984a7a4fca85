/*
 * Exposes three web service endpoint URLs through one shared settings object built on
 * ApplicationSettingsBase. Callers go through Settings.Default, and each getter looks up its value
 * by key in the base indexer, which falls back to the attribute's default value when configuration
 * supplies none.
 */
namespace SRPartnerInterface.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once during type initialization and wrapped by Synchronized, so threads sharing
        /// Default have their access serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Returns the same wrapped instance on every call; no property has a setter because
        /// application-scoped values are read-only at runtime.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The WebServiceUrl special setting marks this value as an endpoint address.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10:8080/ExpressWebService/services/HawbService")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string SRPartnerInterface_HawbService_orders_HawbService {
            get {
                // The key must match the property name exactly, or the base indexer throws
                // SettingsPropertyNotFoundException.
                return ((string)(this["SRPartnerInterface_HawbService_orders_HawbService"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10:8080/ExpressWebService/services/HawbStatusService")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string SRPartnerInterface_HawbStatusService_HawbStatusService {
            get {
                return ((string)(this["SRPartnerInterface_HawbStatusService_HawbStatusService"]));
            }
        }
        
        /// <summary>
        /// This endpoint is on a different host and port than the two above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.20:8098/delivery.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string SRPartnerInterface_elvalor_delivery {
            get {
                return ((string)(this["SRPartnerInterface_elvalor_delivery"]));
            }
        }
    }
}
