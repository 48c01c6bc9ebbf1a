using System.Configuration;
using System.Drawing;

namespace ReplyCall.Properties
{
    /// <summary>
    /// User settings: the saved positions of the main window and the message edit window.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point MyLocation
        {
            get { return (Point)this["MyLocation"]; }
            set { this["MyLocation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point MsgEditLocation
        {
            get { return (Point)this["MsgEditLocation"]; }
            set { this["MsgEditLocation"] = value; }
        }
    }
}
