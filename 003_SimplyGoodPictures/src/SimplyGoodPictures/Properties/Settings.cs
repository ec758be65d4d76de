using System.Configuration;

namespace SimplyGoodPictures.Properties
{
    /// <summary>
    /// The user settings of the program, stored per user by the settings provider. Main view
    /// model and main window read and write them; Save writes them to disk.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoColor
        {
            get { return (bool)this["AutoColor"]; }
            set { this["AutoColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoOptimize
        {
            get { return (bool)this["AutoOptimize"]; }
            set { this["AutoOptimize"] = value; }
        }

        /// <summary>
        /// Colour strength in percent; 100 leaves the colours as they are.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public int ColorValue
        {
            get { return (int)this["ColorValue"]; }
            set { this["ColorValue"] = value; }
        }

        /// <summary>
        /// Optimisation strength in percent; 100 is the strength of the automatic optimisation.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public int OptimizeValue
        {
            get { return (int)this["OptimizeValue"]; }
            set { this["OptimizeValue"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool StartMaximized
        {
            get { return (bool)this["StartMaximized"]; }
            set { this["StartMaximized"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool AutoUpdate
        {
            get { return (bool)this["AutoUpdate"]; }
            set { this["AutoUpdate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseInputAsOutput
        {
            get { return (bool)this["UseInputAsOutput"]; }
            set { this["UseInputAsOutput"] = value; }
        }

        /// <summary>
        /// Zero-based entry of the save filter: 0 BMP, 1 JPEG, 2 PNG, 3 GIF, 4 TIFF, 5 JPEG XR.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int Format
        {
            get { return (int)this["Format"]; }
            set { this["Format"] = value; }
        }

        /// <summary>
        /// Save quality from 0 to 100, used by JPEG and JPEG XR.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("90")]
        public double Quality
        {
            get { return (double)this["Quality"]; }
            set { this["Quality"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastInputDirectory
        {
            get { return (string)this["LastInputDirectory"]; }
            set { this["LastInputDirectory"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastOutputDirectory
        {
            get { return (string)this["LastOutputDirectory"]; }
            set { this["LastOutputDirectory"] = value; }
        }
    }
}
