/*
 * Checks hardware identifiers, copying a file under a name for the OS width, and capturing command
 * output against what the running machine reports. The MAC and board-serial expectations are read
 * from /sys, the Linux kernel's view of the same devices. Expected values are built before each
 * call so both sides describe the same machine state.
 */
using System;
using System.IO;
using System.Linq;
using Common;
using Xunit;

namespace Common.Tests
{
    public class HostTests
    {
        [Fact]
        public void HardWareInfo_GivesThisMachinesValues()
        {
            Assert.Matches("^[0-9A-F]{16}$", HardWareInfo.GetCpuId());
            Assert.Matches(@"^\d{14}\.\d{6}[+-]\d{3}$", HardWareInfo.GetOSInstallDate());
            // The expected MAC list is every interface except loopback that is not down and has a
            // non-zero address. Addresses are upper-cased and joined with nothing between them,
            // colons kept.
            var macs = Directory.GetDirectories("/sys/class/net").Where(d => Path.GetFileName(d) != "lo")
                .Where(d => File.ReadAllText(d + "/operstate").Trim() != "down")
                .Select(d => File.ReadAllText(d + "/address").Trim().ToUpperInvariant())
                .Where(m => m != "00:00:00:00:00:00");
            Assert.Equal(string.Concat(macs), HardWareInfo.GetMacAddress());
            // The by-interface form is 12 hex digits per adapter with no separators, repeated any
            // number of times, including none.
            Assert.Matches("^([0-9A-F]{12})*$", HardWareInfo.GetMacAddressByNetworkInterface());
            Assert.Equal(File.Exists("/sys/class/dmi/id/board_serial") ? File.ReadAllText("/sys/class/dmi/id/board_serial").Trim() : "", HardWareInfo.GetBaseBoardSerialNumber());
            // A disk model is only required when some block device exposes a model file.
            if (Directory.GetDirectories("/sys/block").Any(d => File.Exists(d + "/device/model")))
                Assert.NotEqual("", HardWareInfo.GetDiskModel());
            Assert.NotNull(HardWareInfo.GetDiskVolumeSerialNumber("C:"));
        }

        [Fact]
        public void CheckFileByOSBit_CopiesToTheWidthName()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bit_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "lib.dll");
            File.WriteAllText(file, "x");
            // The copy gets _x64 or _x86 before the extension, matching the OS width, while the
            // source file stays where it was.
            Utils.CheckFileByOSBit(file);
            string suffix = Environment.Is64BitOperatingSystem ? "_x64" : "_x86";
            Assert.Equal("x", File.ReadAllText(Path.Combine(dir, "lib" + suffix + ".dll")));
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void GetCMDSetValue_ReturnsTheTextAfterTheLastBlankLine()
        {
            Environment.SetEnvironmentVariable("COMMON_TEST_VALUE", "v42");
            // Only v42 and its CRLF come back from the multi-line output, while output that is a
            // single line is returned whole.
            Assert.Equal("v42\r\n", Utils.GetCMDSetValue("echo head && echo && echo %COMMON_TEST_VALUE%"));
            Assert.Equal("one line\r\n", Utils.GetCMDSetValue("echo one line"));
            Assert.Equal(Environment.Is64BitOperatingSystem ? 64 : 32, Utils.GetOSBitFromCMD());
        }
    }
}
