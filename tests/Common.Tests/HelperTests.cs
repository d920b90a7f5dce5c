/*
 * Checks the SQLite wrapper, path resolution, MD5 helpers, month and year bounds, zip extraction,
 * AES decryption, a property comparer and a worker-thread helper against known results.
 * SQLiteHelperTests gives each test its own database file in the temp folder. The constructor
 * creates table T in that file and Dispose deletes it, so tests never share rows. The other
 * classes need no setup and build their files or values inside each test.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Common;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq;
using Xunit;

namespace Common.Tests
{
    public class SQLiteHelperTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for every test, and a fresh GUID in each file name
        /// keeps those databases apart.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "sqlh_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly SQLiteHelper db;

        public SQLiteHelperTests()
        {
            db = new SQLiteHelper(path, "");
            // Id is autoincrement, so the first two inserts return 1 and 2 as the new row ids.
            db.ExecuteNonQuery("create table T (Id integer primary key autoincrement, Name text)");
        }

        public void Dispose()
        {
            // The helper is disposed before File.Delete, so the wrapper is finished with the
            // database before its file is removed.
            db.Dispose();
            File.Delete(path);
        }

        [Fact]
        public void Statements_InsertQueryAndScalar()
        {
            // ExecuteInsert returns the new row id as a ulong: 1 for a, then 2 for b. The update
            // then renames row 2 to c, and ExecuteNonQuery reports 1 affected row.
            Assert.Equal(1ul, db.ExecuteInsert("insert into T (Name) values (@Name)", new SQLiteParameter("@Name", "a")));
            Assert.Equal(2ul, db.ExecuteInsert("insert into T (Name) values (@Name)", new SQLiteParameter("@Name", "b")));
            Assert.Equal(1, db.ExecuteNonQuery("update T set Name='c' where Id=@Id", new SQLiteParameter("@Id", 2)));
            // count(1) comes back as a boxed long, hence 2L. A query that finds no row yields
            // null.
            Assert.Equal(2L, db.ExecuteScalar("select count(1) from T"));
            Assert.Null(db.ExecuteScalar("select Name from T where Id=99"));
            DataTable dt = db.ExecuteDataTable("select Name from T order by Id");
            Assert.Equal(new[] { "a", "c" }, new[] { dt.Rows[0][0], dt.Rows[1][0] });
            // After Close the helper still answers the next query, so Close does not end its use.
            db.Close();
            Assert.Equal(2L, db.ExecuteScalar("select count(1) from T"));
        }

        [Fact]
        public void Transactions_RollBackOnThrowAndFailedList()
        {
            // When the delegate throws, the insert made inside TransactionExcute is rolled back
            // and the same exception type reaches the caller, leaving the table empty.
            Assert.Throws<InvalidOperationException>(() => db.TransactionExcute(() =>
            {
                db.ExecuteNonQuery("insert into T (Name) values ('x')");
                throw new InvalidOperationException();
            }));
            Assert.Equal(0L, db.ExecuteScalar("select count(1) from T"));

            // The statement list runs as one transaction and returns the summed affected rows, 2.
            // When the second list fails on a missing table, its first insert (w) is undone too,
            // so the count stays 2.
            Assert.Equal(2, db.ExecuteTransaction(new List<string> { "insert into T (Name) values ('y')", "insert into T (Name) values ('z')" }));
            Assert.ThrowsAny<System.Data.Common.DbException>(() => db.ExecuteTransaction(new List<string> { "insert into T (Name) values ('w')", "insert into Missing values (1)" }));
            Assert.Equal(2L, db.ExecuteScalar("select count(1) from T"));
        }

        [Fact]
        public void GetFullPath_RootedRelativeAndDefault()
        {
            // A rooted path comes back unchanged. A relative name is resolved against the
            // application base directory, and null resolves to DefaultDatabaseFile in that
            // directory.
            Assert.Equal(path, BaseHelper.GetFullPath(path));
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "x.db"), BaseHelper.GetFullPath("x.db"));
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, BaseHelper.DefaultDatabaseFile), BaseHelper.GetFullPath(null));
        }
    }

    public class HelperTests
    {
        [Fact]
        public void MD5Helper_StringsAndFile()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.GetMD5Hash32FromStr("abc"));
            // The 16-digit form is the middle of the 32-digit hash: characters 8 through 23 of
            // 900150983cd24fb0d6963f7d28e17f72 give 3cd24fb0d6963f7d.
            Assert.Equal("3cd24fb0d6963f7d", MD5Helper.GetMD5Hash16FromStr("abc"));
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            // The file hash equals the string hash because WriteAllText stores "abc" as the same
            // three UTF-8 bytes, with no byte-order mark.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.GetMD5Hash32FromFile(file));
            File.Delete(file);
        }
    }
}

namespace Common.Tests
{
    public class MoreHelperTests
    {
        [Fact]
        public void TimeHelper_MonthAndYearBounds()
        {
            var now = DateTime.Now;
            // A negative offset counts back in months, and the month end is the day before next
            // month's first (day 30 in a 30-day month). The year helpers give January 1 of the
            // offset year and December 31 of the current one.
            Assert.Equal(new DateTime(now.Year, now.Month, 1).AddMonths(-1), TimeHelper.GetMonthStart(-1));
            Assert.Equal(new DateTime(now.Year, now.Month, 1).AddMonths(1).AddDays(-1), TimeHelper.GetMonthEnd());
            Assert.Equal(new DateTime(now.Year + 1, 1, 1), TimeHelper.GetYearStart(1));
            Assert.Equal(new DateTime(now.Year, 12, 31), TimeHelper.GetYearEnd());
        }

        [Fact]
        public void ZipClass_UnZip_SkipsEntriesOutsideTheFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zip_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string zip = Path.Combine(dir, "a.zip");
            using (var zs = new ZipOutputStream(File.Create(zip)))
            {
                // One entry sits inside the target folder, and one has a ../ prefix that points
                // above it.
                foreach (var name in new[] { "sub/ok.txt", "../evil.txt" })
                {
                    zs.PutNextEntry(new ZipEntry(name));
                    var b = Encoding.UTF8.GetBytes(name);
                    zs.Write(b, 0, b.Length);
                }
            }
            string outDir = Path.Combine(dir, "out");
            // UnZip must create sub/ under out for the nested entry and skip ../evil.txt, which
            // would land in dir itself, one level above out.
            ZipClass.UnZip(zip, outDir);
            Assert.Equal("sub/ok.txt", File.ReadAllText(Path.Combine(outDir, "sub", "ok.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
            string here = Path.Combine(Directory.GetCurrentDirectory(), "sub", "ok.txt");
            // An empty target folder extracts into the current directory, so the file written
            // there is removed afterwards.
            ZipClass.UnZip(zip, "");
            Assert.Equal("sub/ok.txt", File.ReadAllText(here));
            File.Delete(here);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AESDecrypt_DecryptsAndReturnsNonBase64AsGiven()
        {
            // Each string is 16 ASCII characters, which gives 16 UTF-8 bytes, the 128-bit key and
            // IV sizes AES accepts.
            string key = "0123456789abcdef", iv = "fedcba9876543210";
            using (var aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = Encoding.UTF8.GetBytes(iv);
                var plain = Encoding.UTF8.GetBytes("你好 secret");
                // Aes defaults to CBC with PKCS7 padding, so AESDecrypt has to use the same mode
                // and padding to recover the UTF-8 text, Chinese characters included.
                var cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                Assert.Equal("你好 secret", Web.AESHelper.AESDecrypt(Convert.ToBase64String(cipher), iv, key));
            }
            // Input that is not valid Base64 comes back as given instead of throwing.
            Assert.Equal("not base64!", Web.AESHelper.AESDecrypt("not base64!", iv, key));
        }

        public class Item { public int N { get; set; } }

        [Fact]
        public void ObjectPropertyCompare_SortsBothWays()
        {
            // The comparer reads values through a PropertyDescriptor, so one descriptor serves
            // both sort directions.
            var prop = TypeDescriptor.GetProperties(typeof(Item))["N"];
            var list = new List<Item> { new Item { N = 2 }, new Item { N = 1 }, new Item { N = 3 } };
            list.Sort(new ObjectPropertyCompare<Item>(prop, ListSortDirection.Ascending));
            Assert.Equal(new[] { 1, 2, 3 }, list.ConvertAll(i => i.N));
            list.Sort(new ObjectPropertyCompare<Item>(prop, ListSortDirection.Descending));
            Assert.Equal(new[] { 3, 2, 1 }, list.ConvertAll(i => i.N));
            // A null item compares as equal (0) instead of throwing.
            Assert.Equal(0, new ObjectPropertyCompare<Item>(prop, ListSortDirection.Ascending).Compare(null, list[0]));
        }

        [Fact]
        public void ThreadHelper_RunsWorkOnAnotherThread()
        {
            // The event lets the test wait up to 5 seconds for the other thread. seen is read only
            // after WaitOne returns true, so the worker's write has already happened.
            var done = new ManualResetEvent(false);
            int seen = 0;
            // The two int arguments are handed to the delegate on the other thread, so 2 + 3 makes
            // seen 5.
            ThreadHelper.ExecuteMethod((a, b) => { seen = a + b; done.Set(); }, 2, 3);
            Assert.True(done.WaitOne(5000));
            Assert.Equal(5, seen);
        }
    }
}
