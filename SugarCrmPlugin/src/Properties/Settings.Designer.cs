namespace SOLLAVEX.CRM.Properties {
    
    
    /// <summary>
    /// The plug-in's application settings: the SugarCRM SOAP service address that sugarsoap starts
    /// with, before SugarCrmSession.Login points it at the SugarCrmUrl of the ini.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1/sugarcrm/soap.php")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string SugarCRM_Plug_in_SugarCRM_sugarsoap {
            get {
                return ((string)(this["SugarCRM_Plug_in_SugarCRM_sugarsoap"]));
            }
        }
    }
}
