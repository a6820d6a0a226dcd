namespace WalletRenraVel.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.6.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Instancia de la clase Settings
        /// </summary>
        public static Settings Default { get => defaultInstance; }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"https://loyalty-api.example/")]
        public string LoyaltyUrlDefault {
            get {
                return ((string)(this["LoyaltyUrlDefault"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"http://path.example:3000/loyalty/demo")]
        public string PathDemo {
            get {
                return ((string)(this["PathDemo"]));
            }
            set {
                this["PathDemo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"http://path.example:3000/loyalty/prod")]
        public string PathProd {
            get {
                return ((string)(this["PathProd"]));
            }
            set {
                this["PathProd"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("[\'00000000-0000-0000-0000-000000000000\',\'00000000-0000-0000-0000-000000000000\']")]
        public string AppKeyDefault {
            get {
                return ((string)(this["AppKeyDefault"]));
            }
            set {
                this["AppKeyDefault"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsDemo {
            get {
                return ((bool)(this["IsDemo"]));
            }
        }
    }
}
