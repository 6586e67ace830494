namespace RaldaVel0.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default
        {
            get
            {
                return Settings.defaultInstance;
            }
        }

        public Settings()
        {
        }

        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
    }
}
