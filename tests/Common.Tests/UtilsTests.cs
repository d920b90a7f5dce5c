/*
 * Covers the Utils string, money, byte-size, date, file, image, barcode, web, shortcut and
 * deep-copy helpers, along with HttpHelper and the two Excel helpers. LocalServer starts the
 * product server on a loopback port found by briefly binding port 0. UtilsTests shares that one
 * server through a class fixture for its web, upload and download checks. File-based tests write
 * under fresh folders from TempDir, and HttpHelper's static Encoding and ContentType are set
 * before the requests that rely on them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using Common;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Common.Tests
{
    /// <summary>A product server stand-in on a free loopback port, for the tests that need a server.</summary>
    public sealed class LocalServer : IDisposable
    {
        public const string Key = "test-sign-key";
        public readonly ProductServer.Server Server;
        public string Url => Server.BaseUrl;

        public LocalServer()
        {
            // Binding to port 0 makes the system choose a free port. The listener is stopped at
            // once so the server can take that port.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server reports 9.9.9 as the client version, which the host-data and update
            // checks expect.
            Server = new ProductServer.Server(port, Key, "9.9.9");
            Server.Start();
        }

        public void Dispose() => Server.Stop();
    }

    public class UtilsTests : IClassFixture<LocalServer>
    {
        private readonly LocalServer server;
        public UtilsTests(LocalServer server) { this.server = server; }

        private static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "utils_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void Ids_AreUniqueAndOfAskedLength()
        {
            // Two calls in a row must give different ids, and the random string must have exactly
            // the asked length.
            Assert.NotEqual(Utils.NewId(), Utils.NewId());
            Assert.Equal(12, Utils.GetRandomString(12).Length);
        }

        [Fact]
        public void SubString_CountsChineseAsTwo()
        {
            // Length counts a Chinese character as 2 and other characters as 1, and cut text gets
            // ... appended. A limit of 4 keeps 中文, and 5 keeps five letters. Text within the
            // limit, such as ab and abc, comes back unchanged. With 5 and all-Chinese text, 中文
            // reaches 4 and one more character would make 6, so the cut falls at 4. With true, the
            // result also ends with the last character 串.
            Assert.Equal("中文...", Utils.SubString("中文字符串", 4));
            Assert.Equal("ab", Utils.SubString("ab", 4));
            Assert.Equal("中文字...串", Utils.SubString("中文字符串", 6, "...", true));
            Assert.Equal("abcde...", Utils.SubString("abcdefghij", 5));
            Assert.Equal("abc", Utils.SubString("abc", 5));
            Assert.Equal("中文...", Utils.SubString("中文字符测试", 5));
        }

        [Fact]
        public void Text_UrlEncodePinyinAndSpell()
        {
            // A space becomes + and / becomes %2f. ToLower makes the check independent of
            // hex-digit case.
            Assert.Equal("a+b%2fc", Utils.UrlEncode("a b/c").ToLower());
            // The first pinyin letter of each Chinese character is upper-cased, and other
            // characters are kept, so 中国人1 gives ZGR1. getSpell upper-cases a letter and leaves a
            // digit or ? as it is.
            Assert.Equal("ZGR1", Utils.GetPinyinFirst("中国人1"));
            Assert.Equal("ZG", Utils.GetChineseSpell("中国"));
            Assert.Equal("XX", Utils.GetChineseSpell("学习"));
            Assert.Equal("A7?", Utils.getSpell("a") + Utils.getSpell("7") + Utils.getSpell("?"));
        }

        [Fact]
        public void MoneyToUpper_AmountsNegativesAndNonNumbers()
        {
            // Digits are read in groups of four under 万 and 亿, and tens are written with 壹 even at
            // the front (10 gives 壹拾圆). A zero inside a group, or a group starting with zeros
            // after a higher one, gives a single 零: 1010 gives 壹仟零壹拾圆 and 100100 gives 壹拾万零壹佰圆.
            // Trailing zeros, as in 10000 or 1000000, add nothing. A zero jiao before a nonzero
            // fen gives 零 (12.05), zero fractions are dropped, negatives get 负, and non-numbers or
            // empty text give an empty string.
            var expected = new Dictionary<string, string>
            {
                ["1234.56"] = "壹仟贰佰叁拾肆圆伍角陆分", ["123456"] = "壹拾贰万叁仟肆佰伍拾陆圆", ["-5"] = "负伍圆",
                ["10"] = "壹拾圆", ["100"] = "壹佰圆", ["1010"] = "壹仟零壹拾圆", ["1005"] = "壹仟零伍圆",
                ["10001"] = "壹万零壹圆", ["10000"] = "壹万圆", ["1000000"] = "壹佰万圆", ["100100"] = "壹拾万零壹佰圆",
                ["100000000"] = "壹亿圆", ["100000001"] = "壹亿零壹圆", ["123456789"] = "壹亿贰仟叁佰肆拾伍万陆仟柒佰捌拾玖圆",
                ["12.5"] = "壹拾贰圆伍角", ["0.5"] = "伍角", ["100.5"] = "壹佰圆伍角", ["12.50"] = "壹拾贰圆伍角",
                ["12.00"] = "壹拾贰圆", ["0.05"] = "伍分", ["-12.5"] = "负壹拾贰圆伍角", ["12.05"] = "壹拾贰圆零伍分",
                ["12345"] = "壹万贰仟叁佰肆拾伍圆", ["abc"] = "", [""] = ""
            };
            foreach (var pair in expected)
                Assert.Equal(pair.Value, Utils.MoneyToUpper(pair.Key));
        }

        [Fact]
        public void Bytes_FormatAndUnformat()
        {
            // Each unit is 1024 of the one below, and trailing zeros are dropped, so 1536 / 1024
            // gives 1.5 Kb, with the kilobyte label spelled Kb. UnFormatBytes reverses this: 1.5 *
            // 1048576 = 1572864, and a bare number is taken as bytes.
            Assert.Equal("1.5 Kb", Utils.FormatBytes(1536));
            Assert.Equal("1 MB", Utils.FormatBytes(1048576));
            Assert.Equal("10 MB", Utils.FormatBytes(10485760));
            Assert.Equal("1 GB", Utils.FormatBytes(1073741824));
            Assert.Equal(2048, Utils.UnFormatBytes("2 KB"));
            Assert.Equal(1572864, Utils.UnFormatBytes("1.5 MB"));
            Assert.Equal(7, Utils.UnFormatBytes("7"));
        }

        [Fact]
        public void Lists_VersionsDatesAndErrors()
        {
            // SimpleVersion keeps the dotted numbers before the suffix and gives empty for v1.2.
            // GetDistinctList drops the repeated a while keeping order.
            Assert.Equal("1.2.3", Utils.SimpleVersion("1.2.3-beta"));
            Assert.Equal("", Utils.SimpleVersion("v1.2"));
            Assert.Equal(new List<string> { "a", "b" }, Utils.GetDistinctList(new List<string> { "a", "b", "a" }));
            // Messages of the exception chain are joined with commas, outer first; null gives
            // empty.
            Assert.Equal("A,B", Utils.GetExceptionFullMessage(new Exception("A", new Exception("B"))));
            Assert.Equal("", Utils.GetExceptionFullMessage(null));
            var start = new DateTime(2024, 3, 31);
            // month steps back one month and lands on the last day when the start day does not
            // exist in that month. Week returns the given default unchanged.
            Assert.Equal(new DateTime(2024, 2, 29), Utils.GetDateWithRange(start, "month", DateTime.MinValue));
            Assert.Equal(DateTime.MinValue, Utils.GetDateWithRange(start, "Week", DateTime.MinValue));
            var t = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            // 1704164645 seconds after the Unix epoch is the UTC moment t, and the value converted
            // back is compared in UTC.
            Assert.Equal(1704164645, Utils.DateTimeToUnixTime(t));
            Assert.Equal(t, Utils.DateTimeFromUnixTime(1704164645).ToUniversalTime());
        }

        [Fact]
        public void Files_Md5AndInUse()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utils.GetFileMD5(file));
            // A file already open for reading can still be hashed. Once that handle is closed,
            // FileIsUsing reports false.
            using (File.OpenRead(file))
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utils.GetFileMD5(file));
            Assert.False(Utils.FileIsUsing(file));
            File.Delete(file);
        }

        [Fact]
        public void Images_Base64ThumbnailsAndResize()
        {
            string dir = TempDir();
            string src = Path.Combine(dir, "src.png");
            using (var bmp = new Bitmap(200, 100))
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Red);
                bmp.Save(src, ImageFormat.Png);
                // A PNG Base64 round trip keeps the size and pixel colour. ImageResize takes
                // height then width, so (20, 50) gives a 50x20 image.
                var back = Utils.ImageFromBase64(Utils.ImageToBase64(bmp, ImageFormat.Png));
                Assert.Equal(new Size(200, 100), back.Size);
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)back).GetPixel(5, 5).ToArgb());
                Assert.Equal(new Size(50, 20), Utils.ImageResize(bmp, 20, 50).Size);
            }
            Assert.Equal(Utils.ImageToBase64(Image.FromFile(src), ImageFormat.Png), Utils.ImageToBase64(src, ImageFormat.Png));
            // From the 200x100 source with a 40x40 box: W fixes the width at 40 and scales the
            // height to 20, H fixes the height at 40 giving width 80, HW forces 40x40, and CUT
            // gives exactly 30x30.
            Assert.Equal(new Size(40, 20), Utils.ImageToThumbnail(src, 40, 40, "W").Size);
            Assert.Equal(new Size(80, 40), Utils.ImageToThumbnail(src, 40, 40, "H").Size);
            Assert.Equal(new Size(40, 40), Utils.ImageToThumbnail(src, 40, 40, "HW").Size);
            Assert.Equal(new Size(30, 30), Utils.ImageToThumbnail(src, 30, 30, "CUT").Size);
            string thumb = dir + "\\sub\\thumb.jpg";
            // libgdiplus saves under the literal backslash name, so only the result is checked here.
            Assert.True(Utils.ImageToThumbnail(src, thumb, 40, 40, "W"));
            // Missing folders in the target path are created. A bare file name with no folder
            // returns false.
            Assert.True(Utils.ImageToThumbnail(src, Path.Combine(dir, "out/th/t.png"), 40, 40, "W"));
            Assert.Equal(new Size(40, 20), Image.FromFile(Path.Combine(dir, "out", "th", "t.png")).Size);
            Assert.False(Utils.ImageToThumbnail(src, "thumb.jpg", 40, 40, "W"));
        }

        [Fact]
        public void CreateBarCode_DrawsBarsAtTheAskedSize()
        {
            // Row 40 is the vertical middle of the 80-high image. At least 30 dark and 30 light
            // pixels across 300 columns show alternating bars rather than a blank or solid image.
            // Empty text gives null.
            var image = (Bitmap)Utils.CreateBarCode(BarcodeLib.TYPE.CODE128, "ABC-123", BarcodeLib.AlignmentPositions.CENTER, false, 300, 80, Color.White, Color.Black, new Font("Arial", 10));
            Assert.Equal(new Size(300, 80), image.Size);
            int dark = 0, light = 0;
            for (int x = 0; x < 300; x++)
            {
                if (image.GetPixel(x, 40).R < 128) dark++; else light++;
            }
            Assert.True(dark > 30 && light > 30);
            Assert.Null(Utils.CreateBarCode(BarcodeLib.TYPE.CODE128, "", BarcodeLib.AlignmentPositions.CENTER, false, 300, 80, Color.White, Color.Black, null));
        }

        [Fact]
        public void Web_StatusDnsAndImageFromUrl()
        {
            // The status comes back as numeric text. A refused connection gives Unavailable
            // instead of an exception.
            Assert.Equal("200", Utils.GetWebStatusCode(server.Url + "/ping"));
            Assert.Equal("200", Utils.GetWebStatusCode(server.Url + "/ping", "GET"));
            Assert.Equal("404", Utils.GetWebStatusCode(server.Url + "/missing"));
            Assert.Equal("Unavailable", Utils.GetWebStatusCode("http://127.0.0.1:1/none"));
            Assert.Equal("127.0.0.1", Utils.GetIpAddressByDns("127.0.0.1"));
            string dir = TempDir();
            using (var bmp = new Bitmap(8, 6)) { bmp.Save(Path.Combine(dir, "p.png"), ImageFormat.Png); }
            var upload = new HttpHelper();
            HttpHelper.Encoding = Encoding.UTF8;
            // The server stores the upload under the name p.png and serves it from /files/, so
            // ImageFromUrl reads back the 8x6 image.
            Assert.True(upload.UploadFile<Dictionary<string, object>>(server.Url + "/upload?name=p.png", Path.Combine(dir, "p.png")).IsSuccess);
            Assert.Equal(new Size(8, 6), Utils.ImageFromUrl(server.Url + "/files/p.png").Size);
        }

        [Fact]
        public void Shortcuts_CreatedOnceAndKept()
        {
            var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            Directory.CreateDirectory(desktop);
            string name = "app" + Guid.NewGuid().ToString("N");
            string lnk = Path.Combine(desktop, name + ".lnk");
            // The .lnk file written here is text with TargetPath= and WorkingDirectory= lines. A
            // second call with other arguments returns true and leaves the existing file
            // untouched.
            Assert.True(Utils.CreateDeskTopLink("/opt/" + name + ".exe", "-x", "demo", "", 1, ""));
            Assert.True(File.Exists(lnk));
            Assert.Contains("TargetPath=/opt/" + name + ".exe", File.ReadAllText(lnk));
            File.WriteAllText(lnk, "kept");
            Assert.True(Utils.CreateDeskTopLink("/opt/" + name + ".exe", "-y", "other", "", 1, ""));
            Assert.Equal("kept", File.ReadAllText(lnk));
            Assert.True(Utils.ExsitDesktopShortcut(name));
            File.Delete(lnk);

            string dir = TempDir();
            Assert.True(ShortcutHelper.CreateShortcut(dir, "tool", "/opt/tool.exe"));
            // WorkingDirectory is the target's folder: /opt for /opt/tool.exe.
            Assert.Contains("WorkingDirectory=/opt", File.ReadAllText(Path.Combine(dir, "tool.lnk")));
        }

        [Serializable]
        public class Box { public string Name { get; set; } public List<int> Items { get; set; } }

        [Fact]
        public void DeepCopies_AreIndependent()
        {
            var box = new Box { Name = "a", Items = new List<int> { 1, 2 } };
            foreach (var copy in new[] { Utils.DeepCopy(box), DeepCopyHelper.DeepCopy1(box), DeepCopyHelper.DeepCopy2(box), DeepCopyHelper.DeepCopy3(box) })
            {
                // Each of the four copies must have its own Items list holding equal values.
                Assert.NotSame(box.Items, copy.Items);
                Assert.Equal("a", copy.Name);
                Assert.Equal(new List<int> { 1, 2 }, copy.Items);
            }
        }

        [Fact]
        public void HttpHelper_GetPostDownloadUpload()
        {
            HttpHelper.Encoding = Encoding.UTF8;
            // Both settings are static, so they hold for every HttpHelper until changed.
            HttpHelper.ContentType = "application/json";
            var http = new HttpHelper();
            string dir = TempDir();
            File.WriteAllText(Path.Combine(dir, "up.txt"), "文件内容");
            // Data is the server's JSON answer parsed into a dictionary, and its success entry
            // must be boolean true.
            Assert.True(http.UploadFile<Dictionary<string, object>>(server.Url + "/upload?name=up.txt", Path.Combine(dir, "up.txt")).Data["success"] is true);
            Assert.True(http.DownloadFile(server.Url + "/files/up.txt", Path.Combine(dir, "down.txt")).IsSuccess);
            Assert.Equal("文件内容", File.ReadAllText(Path.Combine(dir, "down.txt")));
            // The server answers with Content-Length and keeps the connection: calls in a row work.
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal("9.9.9", http.HttpGet<UpdateHostData>(server.Url + "/hostdata").Data.ClientVersion);
                Assert.True(http.HttpPost<Dictionary<string, object>>(server.Url + "/behavior", "{\"action\":\"post\"}").IsSuccess);
            }
            // A POST leaves the process on TLS 1.2 alone, with no SSL 3 or old TLS.
            Assert.Equal(SecurityProtocolType.Tls12, ServicePointManager.SecurityProtocol);
            var missing = http.HttpGet<UpdateHostData>("http://127.0.0.1:1/none");
            Assert.False(missing.IsSuccess);
            // An unreachable address gives a result with IsSuccess and HasNet both false instead
            // of an exception.
            Assert.False(missing.HasNet);
        }

        /// <summary>
        /// Two string rows under two Chinese headers. The values are strings, so read-back compares
        /// as text.
        /// </summary>
        private static DataTable Sample()
        {
            var dt = new DataTable();
            dt.Columns.Add("名称");
            dt.Columns.Add("数量");
            dt.Rows.Add("苹果", "3");
            dt.Rows.Add("梨", "5");
            return dt;
        }

        [Theory]
        [InlineData(".xls")]
        [InlineData(".xlsx")]
        public void Excel_RoundTrips(string ext)
        {
            string file = Path.Combine(TempDir(), "data" + ext);
            // Writing with a header row returns the number of data rows, 2. Reading with the
            // header flag turns the first row into column names.
            using (var excel = new ExcelHelper(file))
                Assert.Equal(2, excel.DataTableToExcel(Sample(), "S1", true));
            using (var excel = new ExcelHelper(file))
            {
                var back = excel.ExcelToDataTable("S1", true);
                Assert.Equal("梨", back.Rows[1]["名称"]);
            }
            string plain = Path.Combine(TempDir(), "plain" + ext);
            // Without a header row, only the data rows are written and read back, then read by
            // position.
            using (var excel = new ExcelHelper(plain))
                Assert.Equal(2, excel.DataTableToExcel(Sample(), "S1", false));
            using (var excel = new ExcelHelper(plain))
            {
                var back = excel.ExcelToDataTable("S1", false);
                Assert.Equal(2, back.Rows.Count);
                Assert.Equal("苹果", back.Rows[0][0]);
            }
            string file2 = Path.Combine(TempDir(), "npoi" + ext);
            NPOIHelper.DataTableToExcel(file2, Sample());
            var read = NPOIHelper.ExcelToDataTable(file2);
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("5", read.Rows[1]["数量"].ToString());
            string dates = Path.Combine(TempDir(), "dates" + ext);
            IWorkbook wb = ext == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            var sheet = wb.CreateSheet("S");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("日期");
            var cell = sheet.CreateRow(1).CreateCell(0);
            cell.SetCellValue(new DateTime(2024, 3, 4, 15, 16, 17));
            cell.CellStyle = wb.CreateCellStyle();
            cell.CellStyle.DataFormat = 0xf; // d-mmm-yy, a built-in date format
            using (var fs = File.Create(dates)) wb.Write(fs);
            // Date cells are read as yyyy-MM-dd text, or with the time appended when the second
            // argument is true.
            Assert.Equal("2024-03-04", NPOIHelper.ExcelToDataTable(dates).Rows[0][0]);
            Assert.Equal("2024-03-04 15:16:17", NPOIHelper.ExcelToDataTable(dates, true).Rows[0][0]);
            // An empty header cell gives a column of its own; repeated names fail instead of giving a part.
            sheet.GetRow(0).CreateCell(2).SetCellValue("数量");
            using (var fs = File.Create(dates)) wb.Write(fs);
            // Only columns 0 and 2 have headers, yet the empty cell between them still makes a
            // column: 3 in all.
            Assert.Equal(3, NPOIHelper.ExcelToDataTable(dates).Columns.Count);
            sheet.GetRow(0).CreateCell(1).SetCellValue("数量");
            using (var fs = File.Create(dates)) wb.Write(fs);
            // Column 1 now also reads 数量, the same as column 2, so reading throws.
            Assert.ThrowsAny<Exception>(() => NPOIHelper.ExcelToDataTable(dates));
        }

        [Fact]
        public void NPOIHelper_ImportTemplate()
        {
            string file = Path.Combine(TempDir(), "template.xls");
            // Each template column becomes a header in row 0. Row 1 holds √ under the free column
            // and 转账, the last listed value, under the column with MustValues.
            NPOIHelper.DownloadIMportReceivableTemplate(file, new List<MyTemplateColumn>
            {
                new MyTemplateColumn { ColumnName = "客户" },
                new MyTemplateColumn { ColumnName = "类型", MustValues = new List<string> { "现金", "转账" } }
            });
            using (var fs = File.OpenRead(file))
            {
                var sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                Assert.Equal("客户", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("√", sheet.GetRow(1).GetCell(0).StringCellValue);
                Assert.Equal("转账", sheet.GetRow(1).GetCell(1).StringCellValue);
            }
        }
    }
}
