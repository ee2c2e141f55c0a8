namespace MelreNor.Properties {
    using Licensing.Crypto;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.3.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        #region declaration
        private static Settings defaultInstance;
        #endregion

        #region constructor
        public Settings() {
        }

        static Settings() {
            defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        }
        #endregion

        #region Method
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        #endregion

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsTest {
            get {
                return ((bool)(this[CryptoHelper.DecryptResourceString(33942)]));
            }
            set {
                this[CryptoHelper.DecryptResourceString(33942)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool UseKioskTalrerixPrinterUser {
            get {
                return ((bool)(this[CryptoHelper.DecryptResourceString(33958)]));
            }
            set {
                this[CryptoHelper.DecryptResourceString(33958)] = value;
            }
        }
    }
}
