using System.Security.Cryptography;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using ZedGraph;
using System.Data.OleDb;
using System.Data.SqlClient;
using IWshRuntimeLibrary;
using System.IO.Compression;
using System.Runtime.CompilerServices;
namespace Common
{
    /// <summary>
    /// Static, so it is never instantiated. The diffResultFormat values below name the result
    /// formats for a date difference: years and months, years, months, or days.
    /// </summary>
    public static class DateTimeDiff
    {
    }

    /// <summary>
    /// 시간 차이 반환 포맷
    /// </summary>
    public enum diffResultFormat
    {
        /// <summary>
        /// 년월
        /// </summary>
        yymm = 0,

        /// <summary>
        /// 년
        /// </summary>
        yy = 1,

        /// <summary>
        /// 월
        /// </summary>
        mm = 2,

        /// <summary>
        /// 일
        /// </summary>
        dd = 3
    }
}
