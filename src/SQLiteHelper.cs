/*
 * Wraps one SQLiteConnection per instance for running SQL with timing and logging. Every Execute
 * method opens the connection on demand, runs its command inside lock(locker) and measures it with
 * a Stopwatch. When LogEnabled is set, slow statements are passed to the LongQueryed or LongLocked
 * delegates, and errors are logged through log4net and rethrown. Explicit transactions go through
 * TransactionBegin, TransactionCommit and TransactionRollback, which share the transaction field,
 * or through TransactionExcute, which wraps an action in them; ExecuteTransaction runs a list of
 * statements in its own transaction instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using System.Reflection;
using System.Diagnostics;

namespace Common
{
    public partial class SQLiteHelper
    {
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SQLiteHelper));
        /// <summary>
        /// Public, so outside code can hold the same lock around several calls; the Execute methods
        /// take it for each statement, and it is re-entrant on one thread.
        /// </summary>
        public object locker = new object();
        /// <summary>
        /// Created in the constructor but not opened until the first Open; Close disposes it and
        /// sets it to null, and the next Open creates it again from connectionString.
        /// </summary>
        private SQLiteConnection conn;
        private string connectionString;
        /// <summary>
        /// Shared by TransactionBegin, TransactionCommit and TransactionRollback; each
        /// TransactionBegin replaces it, and commit and rollback clear it.
        /// </summary>
        private SQLiteTransaction transaction;//事务对象
        /// <summary>
        /// Called with the method name, elapsed milliseconds and SQL when a read exceeds
        /// LONG_QUERY_TIME; LongLocked does the same for writes over LONG_LOCKER_TIME. Both fire
        /// only when LogEnabled is true.
        /// </summary>
        public deleLongQueryed LongQueryed;
        public deleLongLocked LongLocked;

        public delegate void deleLongQueryed(string method, long times, string sql);
        public delegate void deleLongLocked(string method, long times, string sql);

        #region Public Methods

        /// <summary>
        /// 用于事务，事务中执行的SQL语句都要经过此方法执行
        /// </summary>
        /// <param name="act"></param>
        public void TransactionExcute(Action act)
        {
            // Commit runs only after act returns. Any exception rolls back and is rethrown with
            // throw, so callers still see the original exception and stack.
            TransactionBegin();
            try
            {
                act();
                TransactionCommit();
            }
            catch
            {
                TransactionRollback();
                throw;
            }
        }
        /// <summary>
        /// 创建数据库连接::设置默认启动事务
        /// </summary>
        public SQLiteTransaction TransactionBegin()
        {
            // Opens the connection first because BeginTransaction needs an open connection; the
            // new transaction replaces any stored one.
            if (this.conn == null || this.conn.State != ConnectionState.Open)
                this.Open();
            transaction = conn.BeginTransaction();
            return transaction;
        }
        /// <summary>
        /// 提交数据库连接数据库执行事务::事务对象不为 null
        /// </summary>
        public void TransactionCommit()
        {
            // Does nothing when no transaction has been begun.
            if (conn != null && transaction != null)
            {
                transaction.Commit();
                transaction.Dispose();
                transaction = null;
            }
        }
        /// <summary>
        /// 回滚::事务对象不为 null
        /// </summary>
        public void TransactionRollback()
        {
            if (conn != null && transaction != null)
            {
                transaction.Rollback();
                transaction.Dispose();
                transaction = null;
            }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// 数据库路径
        /// </summary>
        public string DatabasePath { get; private set; }

        /// <summary>
        /// 是否开启日志
        /// </summary>
        public bool LogEnabled { get; private set; }

        /// <summary>
        /// 长时间读取判断
        /// </summary>
        public int LONG_QUERY_TIME { get; private set; }
        /// <summary>
        /// 长时间写入判断
        /// </summary>
        public int LONG_LOCKER_TIME { get; private set; }

        /// <summary>
        /// The connection string is data source plus the path from BaseHelper.GetFullPath, with
        /// ;Password= appended only for a non-empty dbPwd. Both thresholds default to 1000 ms, and
        /// logging stays off unless requested.
        /// </summary>
        public SQLiteHelper(string dbPath, string dbPwd, bool logEnabled = false, int longQueryTime = 1000, int longLockerTime = 1000)
        {
            this.DatabasePath = BaseHelper.GetFullPath(dbPath);
            var connStr = "data source=" + this.DatabasePath;
            if (!string.IsNullOrEmpty(dbPwd))
            {
                connStr += ";Password=" + dbPwd;
            }
            connectionString = connStr;
            conn = new SQLiteConnection(connStr);
            this.LogEnabled = logEnabled;
            this.LONG_QUERY_TIME = longQueryTime;
            this.LONG_LOCKER_TIME = longLockerTime;
        }

        #endregion

        #region 链接操作

        /// <summary>
        /// 打开连接
        /// </summary>
        public void Open()
        {
            // Opens only when not already open. DefaultTimeout is set after opening and becomes
            // the command timeout, in seconds, for commands created afterwards.
            if (this.conn == null || this.conn.State != ConnectionState.Open)
            {
                if (this.conn == null)
                    this.conn = new SQLiteConnection(this.connectionString);
                this.conn.Open();
                this.conn.DefaultTimeout = 100;
            }
        }

        public void Close()
        {
            // Close and Dispose run only when the connection exists and is not already closed;
            // afterwards conn is null.
            if (this.conn != null && this.conn.State != ConnectionState.Closed)
            {
                this.conn.Close();
                this.conn.Dispose();
                this.conn = null;
            }
        }
        public void Dispose()
        {
            this.Close();
        }
        #endregion

        #region 方法操作

        /// <summary>
        /// 读取数据表数据
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        public DataTable ExecuteDataTable(string cmdText, params SQLiteParameter[] prms)
        {
            // Passing null for the transaction routes this call to the full overload below.
            return this.ExecuteDataTable(cmdText, null, prms);
        }
        /// <summary>
        /// 读取数据表数据
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        public DataTable ExecuteDataTable(string cmdText, SQLiteTransaction trans = null, params SQLiteParameter[] prms)
        {
            // Opens before taking the lock; the fill, the timing and the slow-read check then all
            // happen inside the lock.
            this.Open();

            lock (locker)
            {
                //处理参数
                SQLiteParameter[] parameters = this.FormatParameters(prms);

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmdText, conn);
                if (parameters != null)
                {
                    adapter.SelectCommand.Parameters.AddRange(parameters);
                }
                if (trans != null)
                {
                    adapter.SelectCommand.Transaction = trans;
                }


                DataTable dt = new DataTable();
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                try
                {
                    // The timing covers the fill only. On failure nothing is reported to the
                    // delegates; the exception is logged and rethrown.
                    adapter.Fill(dt);
                    stopwatch.Stop();
                    this.IsLongQuery("ExecuteDataTable", stopwatch.ElapsedMilliseconds, cmdText);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
                finally
                {
                    adapter.Dispose();
                }

                return dt;

            }

        }

        /// <summary>
        /// 执行增删改
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string cmdText, params SQLiteParameter[] prms)
        {
            return this.ExecuteNonQuery(cmdText, null, prms);
        }
        /// <summary>
        /// 执行增删改
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string cmdText, SQLiteTransaction trans = null, params SQLiteParameter[] prms)
        {
            this.Open();

            lock (locker)
            {
                //处理参数
                var parameters = this.FormatParameters(prms);

                SQLiteCommand cmd = null;
                if (trans == null)
                {
                    cmd = new SQLiteCommand(cmdText, conn);
                }
                else
                {
                    cmd = new SQLiteCommand(cmdText, conn, trans);
                }

                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }

                var stopwatch = new Stopwatch();
                stopwatch.Start();
                try
                {
                    var result = cmd.ExecuteNonQuery();
                    stopwatch.Stop();
                    // IsEdit scans the SQL text to choose the write threshold or the read
                    // threshold: delete from License_T is timed against LONG_LOCKER_TIME, while a
                    // plain select is timed against LONG_QUERY_TIME.
                    if (IsEdit(cmdText))
                    {
                        this.IsLongLock("ExecuteNonQuery", stopwatch.ElapsedMilliseconds, cmdText);
                    }
                    else
                    {
                        this.IsLongQuery("ExecuteNonQuery", stopwatch.ElapsedMilliseconds, cmdText);
                    }

                    return result;
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
                finally
                {
                    cmd.Dispose();
                }
            }
        }

        /// <summary>
        /// 插入并获取id
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        public ulong ExecuteInsert(string cmdText, params SQLiteParameter[] prms)
        {
            return this.ExecuteInsert(cmdText, null, prms);
        }

        /// <summary>
        /// 插入并获取id
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        public ulong ExecuteInsert(string cmdText, SQLiteTransaction trans = null, params SQLiteParameter[] prms)
        {
            this.Open();
            //处理参数
            var parameters = this.FormatParameters(prms);

            lock (locker)
            {
                SQLiteCommand cmd = null;

                if (trans == null)
                {
                    cmd = new SQLiteCommand(cmdText, conn);
                }
                else
                {
                    cmd = new SQLiteCommand(cmdText, conn, trans);
                }

                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }

                var stopwatch = new Stopwatch();
                stopwatch.Start();
                try
                {
                    var result = cmd.ExecuteNonQuery();
                    stopwatch.Stop();
                    // Always reported as a write, with no IsEdit check.
                    this.IsLongLock("ExecuteInsert", stopwatch.ElapsedMilliseconds, cmdText);
                    // The row id comes from a second ExecuteScalar call, which takes locker again;
                    // that works because the lock is re-entrant on the same thread.
                    // last_insert_rowid reports the latest insert on this connection, and a
                    // statement that affected no rows gives 0.
                    return result > 0 ? Convert.ToUInt64(this.ExecuteScalar("select last_insert_rowid()"))
                                        : 0ul;
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
                finally
                {
                    cmd.Dispose();
                }
            }
        }

        /// <summary>
        /// 查询一个值
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        public object ExecuteScalar(string cmdText, params SQLiteParameter[] prms)
        {
            return this.ExecuteScalar(cmdText, null, prms);
        }

        /// <summary>
        /// 查询一个值
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        public object ExecuteScalar(string cmdText, SQLiteTransaction trans = null, params SQLiteParameter[] prms)
        {
            this.Open();
            //处理参数
            var parameters = this.FormatParameters(prms);

            lock (locker)
            {
                SQLiteCommand cmd = null;

                if (trans == null)
                {
                    cmd = new SQLiteCommand(cmdText, conn);
                }
                else
                {
                    cmd = new SQLiteCommand(cmdText, conn, trans);
                }

                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }

                object result;
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                try
                {
                    // Returns null when the query yields no rows and DBNull when the first column
                    // is NULL; GetValue in the provider classes depends on this difference.
                    result = cmd.ExecuteScalar();
                    stopwatch.Stop();

                    this.IsLongQuery("ExecuteScalar", stopwatch.ElapsedMilliseconds, cmdText);
                    return result;
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
                finally
                {
                    cmd.Dispose();
                }
            }
        }

        /// <summary>
        /// 事务执行增删改，返回受影响行数
        /// </summary>
        /// <returns></returns>
        public int ExecuteTransaction(List<string> cmdTextList, params SQLiteParameter[] prms)
        {
            this.Open();
            //处理参数
            var parameters = this.FormatParameters(prms);

            int num = 0;
            lock (locker)
            {
                // All statements share one transaction, and each statement is given the whole
                // parameter array.
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    SQLiteCommand command = new SQLiteCommand();
                    command.Connection = conn;

                    try
                    {
                        foreach (var cmdText in cmdTextList)
                        {
                            command.CommandText = cmdText;
                            if (parameters != null)
                            {
                                // Cleared before each AddRange so the same parameter objects are
                                // not added twice to the reused command.
                                command.Parameters.Clear();
                                command.Parameters.AddRange(parameters);
                            }

                            var stopwatch = new Stopwatch();
                            stopwatch.Start();
                            // num sums the affected rows across statements: three statements
                            // changing 2, 1 and 0 rows return 3.
                            num += command.ExecuteNonQuery();
                            stopwatch.Stop();
                            this.IsLongLock("ExecuteTransaction", stopwatch.ElapsedMilliseconds, cmdText);
                        }
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Any failure rolls back every statement and is logged and rethrown, as in
                        // the other Execute methods.
                        logger.Error(ex);
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        command.Dispose();
                    }
                }
            }

            return num;
        }

        #endregion

        #region global

        private SQLiteParameter[] FormatParameters(SQLiteParameter[] prms)
        {
            if (prms != null)
            {
                // Reflection runs on every call: all public static fields of SqlParameterDic are
                // read into a dictionary keyed by field name.
                var dic = typeof(SqlParameterDic).GetFields(BindingFlags.Static | BindingFlags.Public)
                                                 .ToDictionary(m => m.Name,
                                                               m => m.GetValue(null));
                foreach (var item in prms)
                {
                    // Names are matched with every @ removed, so @Key looks for a field named Key.
                    // A matching parameter's Value must be a SqlParameterDic.Tuple, or the cast
                    // throws InvalidCastException. Its Item3 is overwritten with the field's
                    // Item3, which changes the caller's parameter object. The same array is
                    // returned, and null stays null.
                    if (dic.ContainsKey(item.ParameterName.Replace("@", "")))
                    {
                        ((SqlParameterDic.Tuple<string, DbType, object>)item.Value).Item3 = ((SqlParameterDic.Tuple<string, DbType, object>)dic[item.ParameterName.Replace("@", "")]).Item3;
                    }
                }
            }

            return prms;
        }

        /// <summary>
        /// 长时间读取判断
        /// </summary>
        /// <param name="method"></param>
        /// <param name="times"></param>
        /// <param name="sql"></param>
        private void IsLongQuery(string method, long times, string sql)
        {
            // The test is strictly greater than: with the default of 1000 ms, a 1000 ms read is
            // not reported but a 1001 ms read is.
            if (LogEnabled && times > LONG_QUERY_TIME)
            {
                if (LongQueryed != null)
                    LongQueryed(method, times, sql);
            }
        }

        /// <summary>
        /// 长时间写入判断
        /// </summary>
        /// <param name="method"></param>
        /// <param name="times"></param>
        /// <param name="sql"></param>
        private void IsLongLock(string method, long times, string sql)
        {
            if (LogEnabled && times > LONG_LOCKER_TIME)
            {
                if (LongLocked != null)
                    LongLocked(method, times, sql);
            }
        }

        /// <summary>
        /// 是否写入操作
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private bool IsEdit(string cmd)
        {
            // Matching is by substring anywhere in the upper-cased text, not by the leading
            // keyword; a select that reads a column named CreateDate contains CREATE and counts as
            // a write.
            var bigCmd = cmd.ToUpper();
            if (bigCmd.IndexOf("INSERT") > -1)
            {
                return true;
            }
            if (bigCmd.IndexOf("DELETE") > -1)
            {
                return true;
            }
            if (bigCmd.IndexOf("UPDATE") > -1)
            {
                return true;
            }
            if (bigCmd.IndexOf("CREATE") > -1)
            {
                return true;
            }
            if (bigCmd.IndexOf("DROP") > -1)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
