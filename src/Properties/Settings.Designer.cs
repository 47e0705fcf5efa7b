namespace PB2PC.Properties {
    
    
    // Visual Studio can be used to manage the settings quickly and efficiently.
    // To open the settings designer, simply double-click on the Settings.settings
    // file in the Visual Studio Solution Explorer.
    //
    // Other helpful links about the settings designer:
    // http://msdn.microsoft.com/en-us/library/8eyb2ct1.aspx
    // http://msdn.microsoft.com/en-us/library/y6h8hede.aspx
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.0.1.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
