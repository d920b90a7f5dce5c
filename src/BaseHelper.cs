/*
 * Resolves database file paths for SQLiteHelper.
 */
using System;
using System.IO;

namespace Common
{
    public class BaseHelper
    {
        /// <summary>
        /// 默认数据库文件名
        /// </summary>
        public const string DefaultDatabaseFile = "Common.db";

        /// <summary>
        /// 获取完整路径：绝对路径原样返回，相对路径放在程序目录下，空则为默认数据库
        /// </summary>
        public static string GetFullPath(string path)
        {
            // A null or empty path falls back to Common.db.
            if (string.IsNullOrEmpty(path))
            {
                path = DefaultDatabaseFile;
            }
            // A rooted path comes back as given. A relative one such as data\a.db goes under the
            // program's base directory.
            return Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }
    }
}
