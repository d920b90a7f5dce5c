/*
 * Client settings that the About dialog reads: the server's ping path and the official web site.
 */
using System.Configuration;

namespace Common.Entity
{
    public sealed class CrockClientApplication : ApplicationSettingsBase
    {
        public static CrockClientApplication Default { get; } = (CrockClientApplication)Synchronized(new CrockClientApplication());

        [UserScopedSetting, DefaultSettingValue("/ping")]
        public string PingUrl { get { return (string)this["PingUrl"]; } set { this["PingUrl"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string OfficialWebsiteUrl { get { return (string)this["OfficialWebsiteUrl"]; } set { this["OfficialWebsiteUrl"] = value; } }
    }
}
