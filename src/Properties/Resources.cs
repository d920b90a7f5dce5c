/*
 * Typed access to Properties/Resources.resx.
 */
using System.Drawing;
using System.Resources;

namespace Common.Properties
{
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            // The manager is created on first use and then reused.
            get { return resourceManager ?? (resourceManager = new ResourceManager("Common.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static string FLOPPYSTOR_CODE
        {
            // GetString looks the name up for the current UI culture and gives null when no such
            // resource exists.
            get { return ResourceManager.GetString("FLOPPYSTOR_CODE"); }
        }

        internal static Icon Default_Product_Icon
        {
            // GetObject gives null for a missing resource, so the cast yields a null Icon.
            get { return (Icon)ResourceManager.GetObject("Default_Product_Icon"); }
        }
    }
}
