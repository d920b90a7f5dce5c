/*
 * Creates the library's default database from the shipped Schema.sql once per class, through the
 * DefaultDatabase fixture, and checks the providers built on it. These cover schema creation at a
 * chosen path, the config and setting key-value stores, slow-operation callbacks, and copying
 * settings into LocalConfigHelper. The fixture empties License_T and RegInfo_T, so licence tests
 * start with no records. Tests that need a separate file create it in the temp folder and delete
 * it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Common;
using Common.Properties;
using Xunit;

namespace Common.Tests
{
    /// <summary>The library's default database, created with the shipped schema as a host program does.</summary>
    public sealed class DefaultDatabase
    {
        /// <summary>
        /// Read once from the output folder and reused for the database created at a chosen path.
        /// </summary>
        public static readonly string Schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql"));

        public DefaultDatabase()
        {
            // A null path creates the default database, which SharedHelper.DbHelper then serves.
            BaseProvider.DatabasCreate(null, "", Schema);
            SharedHelper.DbHelper.ExecuteNonQuery("delete from License_T");
            SharedHelper.DbHelper.ExecuteNonQuery("delete from RegInfo_T");
        }
    }

    [Collection("default database")]
    public class LocalDataTests : IClassFixture<DefaultDatabase>
    {
        [Fact]
        public void DatabasCreate_MakesTheSchemaTables()
        {
            string path = Path.Combine(Path.GetTempPath(), "schema_" + Guid.NewGuid().ToString("N") + ".db");
            Assert.Equal(path, BaseProvider.DatabasCreate(path, "", DefaultDatabase.Schema));
            var provider = new BaseProvider(path, "");
            Assert.Equal(path, provider.DatabasePath);
            // In LIKE, _ matches any single character, so '%_T' counts every table whose name has
            // at least two characters and ends in T. Six such tables are expected from the schema.
            Assert.Equal(6L, provider.DbHelper.ExecuteScalar("select count(1) from sqlite_master where type='table' and name like '%_T'"));
            provider.DatabaseClose();
            File.Delete(path);
        }

        [Fact]
        public void LocalConfigProvider_InsertsUpdatesAndDefaults()
        {
            string key = "k" + Guid.NewGuid().ToString("N");
            // A missing key returns the given default. Setting the same key twice updates the one
            // row instead of adding a second, so the count is 1.
            Assert.Equal("none", LocalConfigProvider.GetValue(key, "none"));
            Assert.True(LocalConfigProvider.SetValue(key, "1"));
            Assert.True(LocalConfigProvider.SetValue(key, "2"));
            Assert.Equal("2", LocalConfigProvider.GetValue(key));
            Assert.Equal(1L, SharedHelper.DbHelper.ExecuteScalar("select count(1) from LocalConfig_T where Key=@K", new SQLiteParameter("@K", key)));
        }

        [Fact]
        public void LocalSettingProvider_MissingKeyThrowsTip()
        {
            string key = "s" + Guid.NewGuid().ToString("N");
            // A missing setting throws TipException with code 10010 instead of returning a
            // default.
            Assert.Equal(10010, Assert.Throws<TipException>(() => LocalSettingProvider.GetValue(key)).Code);
            LocalSettingProvider.SetValue(key, "v1");
            LocalSettingProvider.SetValue(key, "v2");
            Assert.Equal("v2", LocalSettingProvider.GetValue(key));
        }

        [Fact]
        public void BaseProvider_ReportsSlowReadsAndWrites()
        {
            string path = Path.Combine(Path.GetTempPath(), "slow_" + Guid.NewGuid().ToString("N") + ".db");
            var provider = new BaseProvider(path, "", true, 0, 0);
            var seen = new List<string>();
            provider.LongQueryed = (method, times, sql) => seen.Add("read:" + method);
            provider.LongLocked = (method, times, sql) => seen.Add("write:" + method);
            // Counting to 300000 with a recursive CTE makes the insert and the sum take measurable
            // time. The callbacks report the calling method, ExecuteNonQuery for the write and
            // ExecuteScalar for the read.
            const string slow = "with recursive n(i) as (select 1 union all select i + 1 from n where i < 300000) ";
            provider.DbHelper.ExecuteNonQuery("create table T (V integer)");
            provider.DbHelper.ExecuteNonQuery(slow + "insert into T select i from n");
            provider.DbHelper.ExecuteScalar(slow + "select sum(i) from n");
            Assert.Contains("write:ExecuteNonQuery", seen);
            Assert.Contains("read:ExecuteScalar", seen);
            provider.DatabaseClose();
            File.Delete(path);
        }

        [Fact]
        public void LocalConfigHelper_CopiesSettingsWithoutBlanksOrRepeats()
        {
            // Blank entries and repeats are dropped and first-seen order is kept, so a,,b,a
            // becomes a, b. The setter applies the same rule, and an empty setting yields an empty
            // list.
            Settings.Default.Licenses = "a,,b,a";
            Settings.Default.ProductName = "演示产品";
            LocalConfigHelper.CopyFromSettings();
            Assert.Equal(new List<string> { "a", "b" }, LocalConfigHelper.Licenses);
            LocalConfigHelper.Licenses = new List<string> { "c", "", "c" };
            Assert.Equal(new List<string> { "c" }, LocalConfigHelper.Licenses);
            Settings.Default.Licenses = "";
            LocalConfigHelper.CopyFromSettings();
            Assert.Empty(LocalConfigHelper.Licenses);
        }
    }
}
