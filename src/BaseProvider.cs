/*
 * Wraps one SQLiteHelper, opened on a database path with a password and optional logging, and
 * releases it through DatabaseClose. The helper reports slow reads and writes through the public
 * delegates LongQueryed and LongLocked, which callers set.
 */
using log4net;

namespace Common
{
    /// <summary>
    /// 基础数据源处理提供程序
    /// </summary>
    public class BaseProvider
    {

        public SQLiteHelper.deleLongQueryed LongQueryed;
        public SQLiteHelper.deleLongLocked LongLocked;

        /// <summary>
        /// 数据库帮助实例
        /// </summary>
        public SQLiteHelper DbHelper { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="dbPassword"></param>
        /// <param name="logEnabled"></param>
        /// <param name="longQueryTime"></param>
        /// <param name="longLockerTime"></param>
        public BaseProvider(string dbPath, string dbPassword, bool logEnabled = false, int longQueryTime = 1000, int longLockerTime = 1000)
        {
            // The helper is created once here and exposed read-only, so every user of this
            // provider shares the same SQLiteHelper instance.
            DbHelper = new SQLiteHelper(dbPath, dbPassword, logEnabled, longQueryTime, longLockerTime);
            DbHelper.LongQueryed = (method, times, sql) => LongQueryed?.Invoke(method, times, sql);
            DbHelper.LongLocked = (method, times, sql) => LongLocked?.Invoke(method, times, sql);
        }

        public string DatabasePath
        {
            get { return DbHelper.DatabasePath; }
        }
        /// <summary>
        /// 释放对数据库的占用
        /// </summary>
        public void DatabaseClose()
        {
            // The reference is kept after Dispose, so DbHelper stays non-null and later calls
            // reach the disposed helper.
            if (DbHelper != null)
            {
                DbHelper.Dispose();
            }
        }


        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="dbPassword"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static string DatabasCreate(string dbPath, string dbPassword, string sql)
        {
            var helper = new SQLiteHelper(dbPath, dbPassword);
            try
            {
                helper.ExecuteNonQuery(sql);
            }
            finally
            {
                helper.Dispose();
            }
            return helper.DatabasePath;
        }

    }
}
