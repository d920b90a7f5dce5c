/*
 * Checks a parsed registration code against this product, this machine, the stored USB keys and
 * the date.
 */
using System;

namespace Common
{
    public class ModuleLicense
    {
        public static ModuleLicense Instance = new ModuleLicense();

        /// <summary>
        /// This machine's code: 16 hex digits from the CPU id and the main board serial number.
        /// </summary>
        public static string CurrentMachineCode
        {
            get { return MD5Helper.GetMD5Hash16FromStr(HardWareInfo.GetCpuId() + HardWareInfo.GetBaseBoardSerialNumber()).ToUpper(); }
        }

        /// <summary>
        /// "" when the entry is valid, otherwise the LicenseHelper.ERROR_MESSAGE_* text that applies.
        /// </summary>
        public string Valid(LicenseEntry entry)
        {
            if (entry == null)
                return LicenseHelper.ERROR_MESSAGE_NULL;
            if (string.IsNullOrWhiteSpace(entry.LicenseCode))
                return LicenseHelper.ERROR_MESSAGE_EMPTY;
            if (entry.LicenseType == LicenseType.UnLicensed || !Enum.IsDefined(typeof(LicenseType), entry.LicenseType))
                return LicenseHelper.ERROR_MESSAGE_TYPE;
            if (!string.IsNullOrEmpty(LocalConfigHelper.ProductId) && entry.ProductId != LocalConfigHelper.ProductId)
                return LicenseHelper.ERROR_MESSAGE_DIFF_SOFT;
            if (entry.LicenseType == LicenseType.Machine && !string.IsNullOrEmpty(entry.MachineCode)
                && !string.Equals(entry.MachineCode, CurrentMachineCode, StringComparison.OrdinalIgnoreCase))
                return LicenseHelper.ERROR_MESSAGE_DIFF_MACCODE;
            if (entry.LicenseType == LicenseType.Upan && LicenseHelper.Instance.IsUpanConnected(entry.UsbCode_C) <= 0)
                return LicenseHelper.ERROR_MESSAGE_DIFF_UPANCODE;
            DateTime start, end;
            if (LicenseEntry.ParseDate(entry.Start_Date, out start) && DateTime.Now < start)
                return LicenseHelper.ERROR_MESSAGE_NOTSTART;
            if (!LicenseEntry.ParseDate(entry.Expired_Date, out end) || DateTime.Now > end)
                return LicenseHelper.ERROR_MESSAGE_EXPIRED;
            return "";
        }
    }
}
