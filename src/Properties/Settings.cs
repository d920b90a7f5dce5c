/*
 * The library's application settings that LocalConfigHelper falls back on.
 */
using System.Configuration;

namespace Common.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single shared instance so that reads and writes through Default
        /// are thread-safe.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// All eight settings are user-scoped, so they are writable at run time. Each starts as an
        /// empty string and reaches user.config only when Save is called.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Licenses { get { return (string)this["Licenses"]; } set { this["Licenses"] = value; } }

        /// <summary>
        /// The indexer key must equal the property name exactly; any other key throws
        /// SettingsPropertyNotFoundException.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string AgentId { get { return (string)this["AgentId"]; } set { this["AgentId"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ProductId { get { return (string)this["ProductId"]; } set { this["ProductId"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ProductName { get { return (string)this["ProductName"]; } set { this["ProductName"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Manufacturer { get { return (string)this["Manufacturer"]; } set { this["Manufacturer"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WebSite { get { return (string)this["WebSite"]; } set { this["WebSite"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ContactName { get { return (string)this["ContactName"]; } set { this["ContactName"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ContactValue { get { return (string)this["ContactValue"]; } set { this["ContactValue"] = value; } }
    }
}
