/*
 * Reads hardware and system identifiers through WMI and the .NET network-interface API and returns
 * each as a plain string. Every WMI getter follows the same path: open a ManagementClass,
 * enumerate all its instances, and join one property from each in enumeration order with no
 * separator. The methods are static and independent, share no state, and may be called in any
 * order. Every failure inside a getter is swallowed and becomes an empty string, so an empty
 * result means either no data or an error, and callers cannot tell which.
 */
using System.Windows.Forms;
using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;
using Common;
using System.Runtime.CompilerServices;

namespace Common
{
    public class HardWareInfo
    {
        /// <summary>
        /// 获取CUP ID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCpuId()
        {
            try
            {
                // Queries every Win32_Processor instance, so on a machine with two processors both
                // ProcessorId values are joined: "AB" and "CD" give "ABCD".
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();
                StringBuilder sb = new StringBuilder();
                foreach (var mo in moc)
                {
                    // A null property value appends nothing, so a missing ProcessorId shortens the
                    // result instead of failing.
                    sb.Append(mo.Properties["ProcessorId"].Value);
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                // Any exception during the query or the enumeration yields an empty string instead
                // of propagating.
                return String.Empty;
            }
        }

        /// <summary>
        /// 获取硬盘序列号
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDiskSerialNumber()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = mc.GetInstances();
                StringBuilder sb = new StringBuilder();
                foreach (var mo in moc)
                {
                    // Covers every physical drive WMI reports, including removable ones, so
                    // plugging in a USB disk can change the combined serial string.
                    sb.Append(mo.Properties["SerialNumber"].Value);
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// 获取硬盘型号
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDiskModel()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = mc.GetInstances();

                // Aggregate starts from an empty string and appends each Model by string
                // concatenation; a null Model adds nothing, and zero drives give an empty result.
                return moc.Cast<ManagementBaseObject>().Aggregate("", (current, mo) => current + (mo.Properties["Model"].Value));
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// 获取硬盘Signature
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDiskSignature()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = mc.GetInstances();

                // Signature is numeric in WMI, so each value is appended as decimal text; drives
                // without one contribute nothing.
                return moc.Cast<ManagementBaseObject>().Aggregate("", (current, mo) => current + (mo.Properties["Signature"].Value));
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// 获取硬盘PNPDeviceID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDiskPNPDeviceID()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = mc.GetInstances();

                // Uses the same concatenation as the model getter, applied to each drive's
                // PNPDeviceID.
                return moc.Cast<ManagementBaseObject>().Aggregate("", (current, mo) => current + (mo.Properties["PNPDeviceID"].Value));
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// 获取主板序列号
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetBaseBoardSerialNumber()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_BaseBoard");
                ManagementObjectCollection moc = mc.GetInstances();
                StringBuilder sb = new StringBuilder();
                foreach (var mo in moc)
                {
                    // Serial numbers are joined across all Win32_BaseBoard instances in
                    // enumeration order.
                    sb.Append(mo.Properties["SerialNumber"].Value);
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// 获取操作系统安装日期
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetOSInstallDate()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
                ManagementObjectCollection moc = mc.GetInstances();
                StringBuilder sb = new StringBuilder();
                foreach (var mo in moc)
                {
                    // InstallDate is appended exactly as WMI returns it, with no parsing into a
                    // date.
                    sb.Append(mo.Properties["InstallDate"].Value);
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// 获取Mac地址
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMacAddress()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                StringBuilder sb = new StringBuilder();
                foreach (var mo in moc)
                {
                    // Only adapters with IP enabled count; their addresses are joined like the
                    // other getters, with no separator.
                    if ((bool)mo.Properties["IPEnabled"].Value)
                        sb.Append(mo.Properties["MACAddress"].Value);
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMacAddressByNetworkInterface()
        {
            // The builder sits outside the try, so addresses found before an exception are still
            // returned.
            var sb = new StringBuilder();

            try
            {
                foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Only Ethernet adapters whose status is Up are read; wireless, loopback and
                    // disconnected adapters are skipped. One with an IPv4 address adds its MAC once.
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet //以太网
                        && adapter.OperationalStatus == OperationalStatus.Up)//可用的网络设备
                    {
                        var unicastAddresses = adapter.GetIPProperties().UnicastAddresses;
                        foreach (var item in unicastAddresses)
                        {
                            if (item.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)//只支持IPV4
                            {
                                sb.Append(adapter.GetPhysicalAddress());
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Returns whatever was collected, which is empty when no adapter qualifies or the
            // first call fails.
            return sb.ToString();
        }

        /// <summary>
        /// 获取磁盘卷标号
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDiskVolumeSerialNumber(string driveName)
        {
            try
            {
                // driveName is inserted verbatim into the WMI object path, so it must be a device
                // id in WMI's form: "C:" gives win32_logicaldisk.deviceid="C:".
                var disk = new ManagementObject($@"win32_logicaldisk.deviceid=""{driveName}""");
                // Get binds the object to WMI and throws if no logical disk has that id; the catch
                // turns this into an empty string.
                disk.Get();
                return disk.GetPropertyValue("VolumeSerialNumber").ToStr();
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }
    }

}
