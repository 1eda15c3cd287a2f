using System.Configuration;

namespace mobileControl
{
    /// <summary>
    /// The program's user settings, saved per user by the .NET settings system.
    /// </summary>
    public sealed class mobileControlSettings : ApplicationSettingsBase
    {
        public static mobileControlSettings Default { get; } = (mobileControlSettings)Synchronized(new mobileControlSettings());

        /// <summary>
        /// The UDP port the devices broadcast to for their configuration.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("9094")]
        public int XdServerConfigPort
        {
            get { return (int)this["XdServerConfigPort"]; }
            set { this["XdServerConfigPort"] = value; }
        }

        /// <summary>
        /// The file that keeps each device's eJS id.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("devices.txt")]
        public string XdServerDevicesFile
        {
            get { return (string)this["XdServerDevicesFile"]; }
            set { this["XdServerDevicesFile"] = value; }
        }

        /// <summary>
        /// The folder of the competition files.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue(".")]
        public string DataPath
        {
            get { return (string)this["DataPath"]; }
            set { this["DataPath"] = value; }
        }

        /// <summary>
        /// The HTTP port of the device API, which the auto-configuration hands to the devices.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("8100")]
        public int NancyPort
        {
            get { return (int)this["NancyPort"]; }
            set { this["NancyPort"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoLoad
        {
            get { return (bool)this["AutoLoad"]; }
            set { this["AutoLoad"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoPrint
        {
            get { return (bool)this["AutoPrint"]; }
            set { this["AutoPrint"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoStart
        {
            get { return (bool)this["AutoStart"]; }
            set { this["AutoStart"] = value; }
        }
    }
}
