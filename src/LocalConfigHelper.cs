/*
 * Keeps a process-wide static cache of the license list and the branding strings, each filled from
 * Settings.Default the first time it is read while still unset. CopyFromSettings reloads every
 * cached value at once and overwrites anything assigned earlier. Setters change only the cached
 * fields, and nothing here writes back to the settings.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Properties;

namespace Common
{
    public class LocalConfigHelper
    {
        /// <summary>
        /// Null means not loaded yet. Once it is non-null, even as an empty list, the getter no
        /// longer reads the settings.
        /// </summary>
        private static List<string> licenses;
        private static string agentId;
        private static string productId;
        private static string productName;
        private static string manufacturer;
        private static string webSite;
        private static string contactName;
        private static string contactValue;

        public static List<string> Licenses
        {
            get
            {
                // Loads only once. For example, a setting of "a,,b,a" splits into "a", "", "b" and
                // "a", and becomes ["a","b"]. Entries are not trimmed, so "a, b" yields "a" and "
                // b".
                if (licenses == null)
                {
                    var list = string.IsNullOrEmpty(Settings.Default.Licenses) == false ? Settings.Default.Licenses
                        .Split(',')
                        .ToList() : new List<string>();
                    licenses = list.Where(u => string.IsNullOrEmpty(u) == false)
                        .Distinct()
                        .ToList();
                }
                
                return licenses;
            }
            set
            {
                // Assigning before any read leaves at least an empty list here, so a later read
                // keeps that list and does not load the setting.
                if (licenses == null)
                {
                    licenses = new List<string>();
                }
                // A null value is ignored and the current list is kept.
                if (value != null)
                {
                    // The comparison depends on order. A value equal to the cache, element by
                    // element, leaves the cache as it is. Any other value is stored with blanks
                    // and duplicates removed, in a new list, so later changes to the caller's list
                    // do not affect the cache.
                    if (licenses.SequenceEqual(value) == false)
                    {
                        licenses = value.Where(u => string.IsNullOrEmpty(u) == false)
                            .Distinct()
                            .ToList();
                    }
                }
            }
        }

        public static void CopyFromSettings()
        {
            // Blanks are removed before Distinct, which gives the same result as the lazy getter.
            licenses = string.IsNullOrEmpty(Settings.Default.Licenses) == false ? Settings.Default.Licenses
                .Split(',')
                .Where(u => string.IsNullOrEmpty(u) == false)
                .Distinct()
                .ToList() : new List<string>();
            agentId = Settings.Default.AgentId;
            productId = Settings.Default.ProductId;
            productName = Settings.Default.ProductName;
            manufacturer = Settings.Default.Manufacturer;
            webSite = Settings.Default.WebSite;
            contactName = Settings.Default.ContactName;
            contactValue = Settings.Default.ContactValue;
        }

        /// <summary>
        /// A null or empty cached value falls back to the setting on each read, as long as the
        /// setting is non-empty. If both are empty, the cached null or "" is returned. A non-empty
        /// assigned value takes precedence over the setting.
        /// </summary>
        internal static string AgentId
        {
            get
            {
                if ((string.IsNullOrEmpty(agentId)) && (string.IsNullOrEmpty(Settings.Default.AgentId) == false))
                    agentId = Settings.Default.AgentId;
                return agentId;
            }
            set
            {
                agentId = value;
            }
        }

        /// <summary>
        /// Uses the same empty-then-setting fallback as AgentId.
        /// </summary>
        internal static string ProductId
        {
            get
            {
                if ((string.IsNullOrEmpty(productId)) && (string.IsNullOrEmpty(Settings.Default.ProductId) == false))
                    productId = Settings.Default.ProductId;
                return productId;
            }
            set
            {
                productId = value;
            }
        }

        /// <summary>
        /// Uses the same fallback. Assigning "" makes the next read return the saved ProductName
        /// again.
        /// </summary>
        internal static string ProductName
        {
            get
            {
                if ((string.IsNullOrEmpty(productName)) && (string.IsNullOrEmpty(Settings.Default.ProductName) == false))
                    productName = Settings.Default.ProductName;
                return productName;
            }
            set
            {
                productName = value;
            }
        }

        /// <summary>
        /// Uses the same fallback as the other branding values.
        /// </summary>
        internal static string Manufacturer
        {
            get
            {
                if ((string.IsNullOrEmpty(manufacturer)) && (string.IsNullOrEmpty(Settings.Default.Manufacturer) == false))
                    manufacturer = Settings.Default.Manufacturer;
                return manufacturer;
            }
            set
            {
                manufacturer = value;
            }
        }

        /// <summary>
        /// Uses the same fallback as the other branding values.
        /// </summary>
        internal static string WebSite
        {
            get
            {
                if ((string.IsNullOrEmpty(webSite)) && (string.IsNullOrEmpty(Settings.Default.WebSite) == false))
                    webSite = Settings.Default.WebSite;
                return webSite;
            }
            set
            {
                webSite = value;
            }
        }

        /// <summary>
        /// Uses the same fallback as the other branding values.
        /// </summary>
        internal static string ContactName
        {
            get
            {
                if ((string.IsNullOrEmpty(contactName)) && (string.IsNullOrEmpty(Settings.Default.ContactName) == false))
                    contactName = Settings.Default.ContactName;
                return contactName;
            }
            set
            {
                contactName = value;
            }
        }

        /// <summary>
        /// Uses the same fallback. It is set independently of ContactName, and the two are not
        /// checked against each other.
        /// </summary>
        internal static string ContactValue
        {
            get
            {
                if ((string.IsNullOrEmpty(contactValue)) && (string.IsNullOrEmpty(Settings.Default.ContactValue) == false))
                    contactValue = Settings.Default.ContactValue;
                return contactValue;
            }
            set
            {
                contactValue = value;
            }
        }
    }
}
