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
using Xunit;

namespace Common.Tests
{
    public class SQLiteHelperTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "sqlh_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly SQLiteHelper db;

        public SQLiteHelperTests()
        {
            db = new SQLiteHelper(path, "");
            db.ExecuteNonQuery("create table T (Id integer primary key autoincrement, Name text)");
        }

        public void Dispose()
        {
            db.Dispose();
            File.Delete(path);
        }

        [Fact]
        public void Statements_InsertQueryAndScalar()
        {
            Assert.Equal(1ul, db.ExecuteInsert("insert into T (Name) values (@Name)", new SQLiteParameter("@Name", "a")));
            Assert.Equal(2ul, db.ExecuteInsert("insert into T (Name) values (@Name)", new SQLiteParameter("@Name", "b")));
            Assert.Equal(1, db.ExecuteNonQuery("update T set Name='c' where Id=@Id", new SQLiteParameter("@Id", 2)));
            Assert.Equal(2L, db.ExecuteScalar("select count(1) from T"));
            Assert.Null(db.ExecuteScalar("select Name from T where Id=99"));
            DataTable dt = db.ExecuteDataTable("select Name from T order by Id");
            Assert.Equal(new[] { "a", "c" }, new[] { dt.Rows[0][0], dt.Rows[1][0] });
        }

        [Fact]
        public void Transactions_RollBackOnThrowAndFailedList()
        {
            Assert.Throws<InvalidOperationException>(() => db.TransactionExcute(() =>
            {
                db.ExecuteNonQuery("insert into T (Name) values ('x')");
                throw new InvalidOperationException();
            }));
            Assert.Equal(0L, db.ExecuteScalar("select count(1) from T"));

            Assert.Equal(2, db.ExecuteTransaction(new List<string> { "insert into T (Name) values ('y')", "insert into T (Name) values ('z')" }));
            Assert.Equal(0, db.ExecuteTransaction(new List<string> { "insert into T (Name) values ('w')", "insert into Missing values (1)" }));
            Assert.Equal(2L, db.ExecuteScalar("select count(1) from T"));
        }

        [Fact]
        public void GetFullPath_RootedRelativeAndDefault()
        {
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
            Assert.Equal("3cd24fb0d6963f7d", MD5Helper.GetMD5Hash16FromStr("abc"));
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.GetMD5Hash32FromFile(file));
            File.Delete(file);
        }
    }
}
