/*
 * One parsed registration code (LicenseHelper.GetLicenseEntryFromDecryptString) with its kind,
 * version, bindings and validity period.
 */
using System;
using System.Globalization;

namespace Common
{
    public enum LicenseType
    {
        /// <summary>
        /// UnLicensed is the first member, so it is 0 and the default of any LicenseType field.
        /// ModuleLicense.Valid rejects it.
        /// </summary>
        UnLicensed,
        Trial,
        Machine,
        Upan
    }

    public enum LicenseVersion
    {
        V1,
        V2,
        V3
    }

    public class LicenseEntry
    {
        /// <summary>
        /// Only three properties are set here. The other strings stay null, and CreateDate stays
        /// DateTime.MinValue.
        /// </summary>
        public LicenseEntry(LicenseType licenseType, LicenseVersion licenseVersion, string licenseCode)
        {
            LicenseType = licenseType;
            LicenseVersion = licenseVersion;
            LicenseCode = licenseCode;
        }

        public LicenseType LicenseType { get; set; }
        public LicenseVersion LicenseVersion { get; set; }
        public string LicenseCode { get; set; }
        public string LicenseCodeVersion { get; set; }
        public string MachineCode { get; set; }
        public string MachineCodeVersion { get; set; }
        public string UsbCodeVersion { get; set; }
        public string EncodeLicense { get; set; }
        public string UnparseLicenseError { get; set; }
        public string Product { get; set; }
        public string ProductId { get; set; }
        public string BrandId { get; set; }
        public string Description { get; set; }
        public DateTime CreateDate { get; set; }
        public string MaccCode { get; set; }
        public string UsbCode_A { get; set; }
        public string UsbCode_B { get; set; }
        public string UsbCode_C { get; set; }
        public string Custom { get; set; }
        public string Builder { get; set; }
        public string OEM { get; set; }
        public string Start_Date { get; set; }
        public string Expired_Date { get; set; }

        /// <summary>
        /// Expired_Date as a yyyyMMdd number, 0 when it is no date.
        /// </summary>
        public long ExpiredLongDate
        {
            get
            {
                DateTime date;
                // The yyyyMMdd format turns the date into eight digits, year then month then day,
                // so a later date always gives a larger number. Text that is no date gives 0.
                return ParseDate(Expired_Date, out date) ? long.Parse(date.ToString("yyyyMMdd")) : 0;
            }
        }

        /// <summary>
        /// True while now lies between Start_Date and Expired_Date.
        /// </summary>
        public bool Enable
        {
            get
            {
                DateTime start, end;
                // Both dates must parse, so a missing Start_Date makes this false;
                // ModuleLicense.Valid, by contrast, skips an unparseable start. A date with no
                // time parses as midnight, so Enable turns false as soon as the expiry day begins.
                return ParseDate(Start_Date, out start) && ParseDate(Expired_Date, out end)
                    && start <= DateTime.Now && DateTime.Now <= end;
            }
        }

        /// <summary>
        /// Reads a Start_Date or Expired_Date text; false when it is no date.
        /// </summary>
        internal static bool ParseDate(string text, out DateTime date)
        {
            // The invariant culture makes the result the same on every machine. Null, empty or
            // culture-specific text that doesn't parse gives false with date set to
            // DateTime.MinValue.
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }
    }
}
