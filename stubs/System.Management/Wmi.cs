/*
 * Stand-in for WMI (System.Management) on machines without Windows, where Mono's implementation
 * throws NotImplementedException. It answers only the classes and properties that the Common
 * library asks for, from this machine's /proc and /sys:
 *   Win32_Processor ProcessorId, AddressWidth; Win32_DiskDrive SerialNumber, Model, Signature,
 *   PNPDeviceID; Win32_BaseBoard SerialNumber; Win32_OperatingSystem InstallDate;
 *   Win32_NetworkAdapterConfiguration MACAddress, IPEnabled; win32_logicaldisk VolumeSerialNumber.
 * A value the machine does not have is null.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly Dictionary<string, object> values;
        internal PropertyDataCollection(Dictionary<string, object> values) { this.values = values; }

        public PropertyData this[string name]
        {
            get
            {
                var key = values.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
                if (key == null) throw new ManagementException("Not found");
                return new PropertyData(key, values[key]);
            }
        }

        public IEnumerator GetEnumerator() => values.Select(v => new PropertyData(v.Key, v.Value)).GetEnumerator();
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementBaseObject
    {
        internal Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public PropertyDataCollection Properties => new PropertyDataCollection(Values);
        public object GetPropertyValue(string name) => Properties[name].Value;
    }

    public class ManagementObject : ManagementBaseObject
    {
        private readonly string path;
        public ManagementObject() { }

        /// <summary>An object path such as win32_logicaldisk.deviceid="C:".</summary>
        public ManagementObject(string path) { this.path = path; }

        public void Get()
        {
            var m = Regex.Match(path ?? "", @"^(\w+)\.\w+=""?([^""]*)""?$");
            if (!m.Success || !m.Groups[1].Value.Equals("win32_logicaldisk", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Invalid object path");
            Values["DeviceID"] = m.Groups[2].Value;
            Values["VolumeSerialNumber"] = Machine.RootVolumeSerial();
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;
        internal ManagementObjectCollection(List<ManagementObject> items) { this.items = items; }
        public int Count => items.Count;
        public ManagementObjectEnumerator GetEnumerator() => new ManagementObjectEnumerator(items.GetEnumerator());
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public class ManagementObjectEnumerator : IEnumerator
        {
            private List<ManagementObject>.Enumerator inner;
            internal ManagementObjectEnumerator(List<ManagementObject>.Enumerator inner) { this.inner = inner; }
            public ManagementBaseObject Current => inner.Current;
            object IEnumerator.Current => Current;
            public bool MoveNext() => inner.MoveNext();
            public void Reset() => throw new NotSupportedException();
        }
    }

    public class ManagementClass
    {
        private readonly string name;
        public ManagementClass(string path) { name = path; }
        public ManagementObjectCollection GetInstances() => new ManagementObjectCollection(Machine.Instances(name));
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;
        public ManagementObjectSearcher(string queryString) { query = queryString; }

        /// <summary>Answers SELECT a, b FROM Class.</summary>
        public ManagementObjectCollection Get()
        {
            var m = Regex.Match(query, @"^\s*select\s+(.+?)\s+from\s+(\w+)", RegexOptions.IgnoreCase);
            if (!m.Success) throw new ManagementException("Invalid query");
            return new ManagementObjectCollection(Machine.Instances(m.Groups[2].Value));
        }
    }

    /// <summary>Reads this machine's data for each WMI class.</summary>
    internal static class Machine
    {
        private static string Read(string path)
        {
            try { return File.Exists(path) ? File.ReadAllText(path).Trim() : null; }
            catch (Exception) { return null; }
        }

        private static ManagementObject Make(params object[] pairs)
        {
            var mo = new ManagementObject();
            for (int i = 0; i < pairs.Length; i += 2) mo.Values[(string)pairs[i]] = pairs[i + 1];
            return mo;
        }

        internal static List<ManagementObject> Instances(string wmiClass)
        {
            switch (wmiClass.ToLowerInvariant())
            {
                case "win32_processor": return new List<ManagementObject> { Make("ProcessorId", ProcessorId(), "AddressWidth", (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32)) };
                case "win32_diskdrive": return Disks();
                case "win32_baseboard": return new List<ManagementObject> { Make("SerialNumber", Read("/sys/class/dmi/id/board_serial")) };
                case "win32_operatingsystem": return new List<ManagementObject> { Make("InstallDate", InstallDate()) };
                case "win32_networkadapterconfiguration": return Adapters();
                default: throw new ManagementException("Invalid class");
            }
        }

        /// <summary>16 hex digits from the processor's identification in /proc/cpuinfo.</summary>
        private static string ProcessorId()
        {
            var info = (Read("/proc/cpuinfo") ?? "").Split('\n')
                .Select(l => l.Split(new[] { ':' }, 2)).Where(p => p.Length == 2)
                .GroupBy(p => p[0].Trim()).ToDictionary(g => g.Key, g => g.First()[1].Trim());
            string[] keys = info.ContainsKey("cpu family") ? new[] { "cpu family", "model", "stepping", "cpuid level" }
                                                           : new[] { "CPU implementer", "CPU part", "CPU variant", "CPU revision" };
            long id = 0;
            foreach (var key in keys)
            {
                string text;
                long part = 0;
                if (info.TryGetValue(key, out text))
                    part = text.StartsWith("0x") ? Convert.ToInt64(text.Substring(2), 16) : long.Parse(text);
                id = (id << 16) | (part & 0xFFFF);
            }
            return id.ToString("X16");
        }

        private static List<ManagementObject> Disks()
        {
            var list = new List<ManagementObject>();
            if (!Directory.Exists("/sys/block")) return list;
            foreach (var dir in Directory.GetDirectories("/sys/block").OrderBy(d => d))
            {
                var name = Path.GetFileName(dir);
                if (name.StartsWith("loop") || name.StartsWith("ram") || name.StartsWith("zram") || !Directory.Exists(dir + "/device")) continue;
                list.Add(Make("SerialNumber", Read(dir + "/device/serial") ?? Read(dir + "/serial"),
                              "Model", Read(dir + "/device/model"),
                              "Signature", MbrSignature("/dev/" + name),
                              "PNPDeviceID", new DirectoryInfo(dir + "/device").FullName + "\\" + name.ToUpperInvariant()));
            }
            return list;
        }

        /// <summary>The MBR disk signature (bytes 440-443), null when the disk cannot be read.</summary>
        private static object MbrSignature(string device)
        {
            try
            {
                using (var fs = new FileStream(device, FileMode.Open, FileAccess.Read))
                {
                    var buf = new byte[512];
                    if (fs.Read(buf, 0, 512) < 512 || buf[510] != 0x55 || buf[511] != 0xAA) return null;
                    return BitConverter.ToUInt32(buf, 440);
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>WMI datetime text of the time this system was set up (/etc/machine-id, else /).</summary>
        private static string InstallDate()
        {
            var time = File.Exists("/etc/machine-id") ? File.GetLastWriteTime("/etc/machine-id") : Directory.GetCreationTime("/");
            var offset = (int)TimeZoneInfo.Local.GetUtcOffset(time).TotalMinutes;
            return time.ToString("yyyyMMddHHmmss") + ".000000" + (offset < 0 ? "-" : "+") + Math.Abs(offset).ToString("000");
        }

        private static List<ManagementObject> Adapters()
        {
            var list = new List<ManagementObject>();
            if (!Directory.Exists("/sys/class/net")) return list;
            foreach (var dir in Directory.GetDirectories("/sys/class/net").OrderBy(d => d))
            {
                var mac = Read(dir + "/address");
                if (Path.GetFileName(dir) == "lo" || string.IsNullOrEmpty(mac) || mac == "00:00:00:00:00:00") continue;
                list.Add(Make("MACAddress", mac.ToUpperInvariant(), "IPEnabled", Read(dir + "/operstate") != "down"));
            }
            return list;
        }

        /// <summary>8 hex digits of the UUID of the file system mounted on /, null when it has none.</summary>
        internal static string RootVolumeSerial()
        {
            var root = (Read("/proc/mounts") ?? "").Split('\n').Select(l => l.Split(' ')).LastOrDefault(p => p.Length > 1 && p[1] == "/");
            if (root == null || !Directory.Exists("/dev/disk/by-uuid")) return null;
            var device = Path.GetFullPath(root[0]);
            foreach (var link in Directory.GetFiles("/dev/disk/by-uuid"))
            {
                var resolved = Path.GetFullPath(Path.Combine("/dev/disk/by-uuid", Readlink(link) ?? ""));
                if (resolved == device)
                    return Path.GetFileName(link).Replace("-", "").Substring(0, 8).ToUpperInvariant();
            }
            return null;
        }

        [Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern long readlink(string path, byte[] buf, long size);

        private static string Readlink(string path)
        {
            var buf = new byte[4096];
            long n = readlink(path, buf, buf.Length);
            return n <= 0 ? null : Text.Encoding.UTF8.GetString(buf, 0, (int)n);
        }
    }
}
