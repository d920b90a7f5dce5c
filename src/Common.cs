/*
 * Shared helpers for a WinForms program: HTTP calls that turn every outcome into a ResultInfo
 * instead of throwing, deep copies made by XML or JSON round trips, Excel import and export
 * through NPOI, and Windows shortcut creation. HttpHelper reads its base URL, content type and
 * response encoding from static properties, so every instance shares them, and each method builds
 * its full URL the same way before logging it. ExcelHelper keeps its file stream in a field until
 * Dispose. NPOIHelper keeps a static workbook and a static cell-style cache, and each export
 * clears that cache before it builds styles for a new workbook.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;

using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using log4net;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Windows.Forms;
using System.Drawing;
using NPOI.XSSF.Streaming;
using NPOI.XSSF.UserModel;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;

namespace Common
{
    /// <summary>
    /// 统一返回结果类
    /// </summary>
    public class ResultInfo<T>
    {
        /// <summary>
        /// True only after the response was read and, where needed, deserialized. Every failure
        /// path leaves it false and puts text in Message.
        /// </summary>
        public bool IsSuccess { get; set; }
        /// <summary>
        /// Set only in the WebException branches, and only to false. No shown path sets it to true,
        /// so it also stays false on success.
        /// </summary>
        public bool HasNet { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Stays default(T) on every failure path.
        /// </summary>
        public T Data { get; set; }
    }
    /// <summary>
    /// HttpClient 的帮助类
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// The static initializer runs inside the type's static constructor, so ReflectedType
        /// resolves to HttpHelper.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod()?.ReflectedType);
        public static bool LogEnabled { get; set; }
        /// <summary>
        /// Joined to each url by plain concatenation. A null BaseUrl concatenates as an empty
        /// string, so url is used on its own.
        /// </summary>
        public static string BaseUrl { get; set; }
        public static string ContentType { get; set; }
        /// <summary>
        /// Decodes responses in HttpGet and HttpPost only. Request bodies and UploadFile replies
        /// always use UTF-8.
        /// </summary>
        public static Encoding Encoding { get; set; }
        /// <summary>
        /// Returned for any WebException. That covers DNS and connection failures, and also HTTP
        /// error statuses, because GetResponse throws WebException for non-success codes.
        /// </summary>
        private static readonly string NET_ERROR = "无法连接到服务器";
        /// <summary>
        /// 同步get请求
        /// </summary>

        public ResultInfo<T> HttpGet<T>(string url)
        {
            var rmsg = new ResultInfo<T> { IsSuccess = false };
            try
            {
                string fullurl = (BaseUrl + url).Replace(@"\", "/").Replace("//", "/").Replace(@"http:/", "http://").Replace(@"https:/", "https://");
                if (LogEnabled) logger.Debug(fullurl);//日志
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fullurl);
                request.Method = "GET";
                request.ContentType = ContentType;
                Encoding encoding = Encoding;
                string Result;
                // The whole body is read into memory, and the response and reader are disposed
                // before deserialization starts.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                    Result = reader.ReadToEnd();
                if (LogEnabled) logger.Debug(Result);//日志
                // A body that is not valid JSON for T throws and lands in the general catch, which
                // logs it. An empty body deserializes to default(T) and still counts as success.
                var result = JsonConvert.DeserializeObject<T>(Result);
                rmsg.Data = result;
                rmsg.IsSuccess = true;
                return rmsg;
            }
            catch (System.Net.WebException)
            {
                // This branch logs nothing, even when LogEnabled is set.
                rmsg.IsSuccess = false;
                rmsg.HasNet = false;
                rmsg.Message = NET_ERROR;
                return rmsg;
            }
            catch (Exception e)
            {
                rmsg.IsSuccess = false;
                rmsg.Message = e.Message;
                if (LogEnabled) logger.Error("HttpGet : " + e);
                return rmsg;
            }
        }

        /// <summary>
        /// Posts data and deserializes the JSON reply. A non-null method value is sent as a Bearer
        /// token in the Authorization header; null sends no such header.
        /// </summary>
        public ResultInfo<T> HttpPost<T>(string url, string data, string method = null)
        {
            var rmsg = new ResultInfo<T> { IsSuccess = false };
            try
            {
                string fullurl = (BaseUrl + url).Replace(@"\", "/").Replace("//", "/").Replace(@"http:/", "http://").Replace(@"https:/", "https://");
                if (LogEnabled) logger.Debug(fullurl);//日志
                // This sets a process-wide value, replacing any other enabled protocols for every
                // later request in the process, HttpGet included.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fullurl);
                request.Method = "POST";
                request.ContentType = ContentType;
                if (method != null)
                {
                    request.Headers[HttpRequestHeader.Authorization] = "Bearer " + method;
                }
                // Encoding.UTF8 here is the framework's static instance, not the Encoding
                // property, so the body is always UTF-8. A null data throws in GetBytes and ends
                // in the general catch.
                byte[] buffer = Encoding.UTF8.GetBytes(data);
                // ContentLength counts bytes, not characters, and must be set before
                // GetRequestStream is opened.
                request.ContentLength = buffer.Length;
                using (Stream requestStream = request.GetRequestStream())
                    requestStream.Write(buffer, 0, buffer.Length);
                Encoding encoding = Encoding;
                string Result;
                // The reply is decoded with the Encoding property, unlike the UTF-8 request body.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                    Result = reader.ReadToEnd();
                if (LogEnabled) logger.Debug(Result);//日志
                var result = JsonConvert.DeserializeObject<T>(Result);
                rmsg.Data = result;
                rmsg.IsSuccess = true;
                return rmsg;
            }
            catch (System.Net.WebException)
            {
                rmsg.IsSuccess = false;
                rmsg.HasNet = false;
                rmsg.Message = NET_ERROR;
                return rmsg;
            }
            catch (Exception e)
            {
                rmsg.IsSuccess = false;
                rmsg.Message = e.Message;
                if (LogEnabled) logger.Error("HttpPost: " + e);
                return rmsg;
            }
        }
        /// <summary>
        /// Saves the response to filepath through WebClient, without ContentType or the Encoding
        /// property. Data is only a true flag.
        /// </summary>
        public ResultInfo<bool> DownloadFile(string url, string filepath)
        {
            var rmsg = new ResultInfo<bool> { IsSuccess = false };
            try
            {
                string fullurl = (BaseUrl + url).Replace(@"\", "/").Replace("//", "/").Replace(@"http:/", "http://").Replace(@"https:/", "https://");
                if (LogEnabled) logger.Debug(fullurl);//日志
                using (WebClient wc = new WebClient())
                    wc.DownloadFile(fullurl, filepath);
                rmsg.Data = true;
                rmsg.IsSuccess = true;
                return rmsg;
            }
            catch (System.Net.WebException)
            {
                rmsg.IsSuccess = false;
                rmsg.HasNet = false;
                rmsg.Message = NET_ERROR;
                return rmsg;
            }
            catch (Exception e)
            {
                rmsg.IsSuccess = false;
                rmsg.Message = e.Message;
                if (LogEnabled) logger.Error("DownloadFile: " + e);
                return rmsg;
            }
        }
        /// <summary>
        /// Returns the whole response body as bytes held in memory.
        /// </summary>
        public ResultInfo<byte[]> DownloadData(string url)
        {
            var rmsg = new ResultInfo<byte[]> { IsSuccess = false };
            try
            {
                string fullurl = (BaseUrl + url).Replace(@"\", "/").Replace("//", "/").Replace(@"http:/", "http://").Replace(@"https:/", "https://");
                if (LogEnabled) logger.Debug(fullurl);//日志
                byte[] data;
                using (WebClient wc = new WebClient())
                    data = wc.DownloadData(fullurl);
                rmsg.Data = data;
                rmsg.IsSuccess = true;
                return rmsg;
            }
            catch (System.Net.WebException)
            {
                rmsg.IsSuccess = false;
                rmsg.HasNet = false;
                rmsg.Message = NET_ERROR;
                return rmsg;
            }
            catch (Exception e)
            {
                rmsg.IsSuccess = false;
                rmsg.Message = e.Message;
                if (LogEnabled) logger.Error("DownloadFile: " + e);
                return rmsg;
            }
        }

        /// <summary>
        /// Posts the raw bytes of a local file and deserializes the UTF-8 JSON reply. It runs the
        /// async WebClient upload and blocks the caller until the completion callback signals or
        /// the wait times out.
        /// </summary>
        public ResultInfo<T> UploadFile<T>(string url, string filepath)
        {
            var rmsg = new ResultInfo<T> { IsSuccess = false };
            try
            {
                string fullurl = (BaseUrl + url).Replace(@"\", "/").Replace("//", "/").Replace(@"http:/", "http://").Replace(@"https:/", "https://");
                if (LogEnabled) logger.Debug(fullurl);//日志
                // This is the same process-wide protocol switch as in HttpPost.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // The file is read fully into memory. A missing file throws here and ends in the
                // general catch.
                var buffer = File.ReadAllBytes(filepath);
                // Bridges the async completion back to this synchronous method. The callback fills
                // rmsg, and the caller waits on this event.
                var mre = new ManualResetEvent(false);
                WebClient wc = new WebClient();
                var headers = new System.Net.WebHeaderCollection();
                headers.Add("Content-Type", ContentType);
                wc.Headers = headers;
                // Upload or HTTP errors do not reach the outer WebException branch. Reading
                // args.Result rethrows them inside the callback, whose catch stores the message
                // and leaves HasNet unchanged.
                wc.UploadDataCompleted += (s, args) =>
                {
                    try
                    {
                        var receviceData = Encoding.UTF8.GetString(args.Result);
                        if (LogEnabled) logger.Debug(receviceData);//日志
                        var result = JsonConvert.DeserializeObject<T>(receviceData);
                        rmsg.Data = result;
                        rmsg.IsSuccess = true;
                    }
                    catch (Exception e)
                    {
                        rmsg.IsSuccess = false;
                        rmsg.Message = e.Message;
                    }
                    finally
                    {
                        // Set in finally so the waiting thread wakes on failure as well as on
                        // success.
                        mre.Set();
                    }
                };
                wc.UploadDataAsync(new Uri(fullurl), buffer);
                // Waits at most 30000 ms. On timeout WaitOne returns false, and rmsg is returned
                // with IsSuccess false and no Message.
                mre.WaitOne(30000);
                wc.Dispose();
                return rmsg;
            }
            catch (System.Net.WebException)
            {
                rmsg.IsSuccess = false;
                rmsg.HasNet = false;
                rmsg.Message = NET_ERROR;
                return rmsg;
            }
            catch (Exception e)
            {
                rmsg.IsSuccess = false;
                rmsg.Message = e.Message;
                if (LogEnabled) logger.Error("DownloadFile: " + e);
                return rmsg;
            }
        }
    }
    /// <summary>
    /// json结果
    /// </summary>
    public class JsonResultModel
    {
        /// <summary>
        /// A status of 0 means success, as read by the success property. The bool constructors
        /// store 0 for true and 1 for anything else.
        /// </summary>
        public int status { get; set; }
        public string message { get; set; }
        public object data { get; set; }
        public JsonResultModel() { }
        public JsonResultModel(int status, string message, object data)
        {
            this.status = status;
            this.message = message;
            this.data = data;
        }
        public JsonResultModel(int status, string message)
        {
            this.status = status;
            this.message = message;
            this.data = null;
        }
        public JsonResultModel(int status, object data)
        {
            this.status = status;
            this.message = null;
            this.data = data;
        }
        public JsonResultModel(int status)
        {
            this.status = status;
            this.message = null;
            this.data = null;
        }

        /// <summary>
        /// Computed from status and has no setter. For example, status 2 gives false, just as 1
        /// does.
        /// </summary>
        public bool success
        {
            get
            {
                return status == 0;
            }
        }


        /// <summary>
        /// true maps to status 0 and false to status 1, so success reads back what was passed in.
        /// </summary>
        public JsonResultModel(bool success, string message, object data)
        {
            status = success ? 0 : 1;
            this.message = message;
            this.data = data;
        }
        public JsonResultModel(bool success, string message)
        {
            status = success ? 0 : 1;
            this.message = message;
            this.data = null;
        }
        public JsonResultModel(bool success, object data)
        {
            status = success ? 0 : 1;
            this.message = null;
            this.data = data;
        }
        public JsonResultModel(bool success)
        {
            status = success ? 0 : 1;
            this.message = null;
            this.data = null;
        }
    }

    /// <summary>
    /// 深度拷贝帮助类
    /// </summary>
    public class DeepCopyHelper
    {
        /// <summary>
        /// 方法一：在 .NET 中，可以使用序列化和反序列化将对象复制到不同内存地址
        /// </summary>
        public static T DeepCopy1<T>(T obj)
        {
            //如果是字符串或值类型则直接返回
            if (obj is string || obj.GetType().IsValueType) return obj;

            // Only reference types other than string reach this line; a null obj has already
            // thrown at GetType. CreateInstance needs a public parameterless constructor and
            // throws MissingMethodException without one. Its result is then replaced by the
            // deserialized copy.
            object retval = Activator.CreateInstance(obj.GetType());
            using (MemoryStream ms = new MemoryStream())
            {
                // Uses the runtime type, so a derived instance comes back as the derived type.
                // XmlSerializer carries only public read/write fields and properties.
                XmlSerializer xml = new XmlSerializer(obj.GetType());
                xml.Serialize(ms, obj);
                // The stream must be rewound, otherwise Deserialize would start reading at the end
                // of what was just written.
                ms.Seek(0, SeekOrigin.Begin);
                retval = xml.Deserialize(ms);
                ms.Close();
            }
            return (T)retval;
        }
        /// <summary>
        /// 方法二：按声明类型使用XML方式序列化和反序列化
        /// </summary>
        public static T DeepCopy2<T>(T obj)
        {
            object retval;
            using (MemoryStream ms = new MemoryStream())
            {
                // Uses the declared type T, so strings and value types also make the round trip.
                // An obj whose runtime type derives from T and is unknown to the serializer makes
                // Serialize throw InvalidOperationException.
                XmlSerializer xml = new XmlSerializer(typeof(T));
                xml.Serialize(ms, obj);
                ms.Seek(0, SeekOrigin.Begin);
                retval = xml.Deserialize(ms);
                ms.Close();
            }
            return (T)retval;
        }
        /// <summary>
        /// 方法三:
        /// 需要能序列化;
        /// injson序列化对象。出来的都是一个新的对象。其所指向的内存地址是一个新的内存地址;
        /// </summary>
        public static T DeepCopy3<T>(T obj)
        {
            string str = JsonHelper.ObjectToJSON(obj);
            return JsonHelper.JSONToObject<T>(str);
        }

    }


    /// <summary>
    /// NPOI的EXCEL帮助类
    /// </summary>
    public class ExcelHelper : IDisposable
    {
        private string fileName;
        private IWorkbook workbook;
        /// <summary>
        /// Opened by DataTableToExcel or ExcelToDataTable and closed only in Dispose. The file
        /// stays open and locked until the helper is disposed, so use it inside a using block.
        /// </summary>
        private FileStream fs;
        private bool disposed;
        /// <summary>
        /// EXCELList构造方法
        /// </summary>
        /// <param name="fileName">文件名称</param>
        public ExcelHelper(string fileName)
        {
            // Only stores the name; the workbook format is chosen from it when a method runs.
            this.fileName = fileName;
        }
        /// <summary>
        /// DataTable导出到Excel文件
        /// </summary>
        /// <param name="data">源DataTable</param>
        /// <param name="sheetName">Excel工作表名称</param>
        public int DataTableToExcel(DataTable data, string sheetName, bool isColumnWritten)
        {
            // Counts data rows only, so the header row is not included.
            int count = 0;
            ISheet sheet = null;
            // FileMode.Create truncates an existing file before anything is written, so a failure
            // that returns -1 leaves it empty or partial.
            fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            // For "out.xlsx" the check finds ".xlsx" and picks XSSF. For "out.xls", or a name with
            // no extension, it picks HSSF.
            if (fileName.IndexOf(".xlsx") > 0)    //.xlsx用XSSFWorkbook，.xls用HSSFWorkbook
                workbook = new XSSFWorkbook();
            else
                workbook = new HSSFWorkbook();
            try
            {
                if (workbook != null)
                {
                    sheet = workbook.CreateSheet(sheetName);
                }
                else
                {
                    return -1;
                }
                if (isColumnWritten == true) //写入DataTable的列名
                {
                    IRow row = sheet.CreateRow(0);
                    for (int j = 0; j < data.Columns.Count; ++j)
                    {
                        row.CreateCell(j).SetCellValue(data.Columns[j].ColumnName);
                    }
                }
                for (int i = 0; i < data.Rows.Count; ++i)
                {
                    // With a header, DataTable row 0 goes to sheet row 1 and so on; without one,
                    // rows map index for index.
                    IRow row = sheet.CreateRow(isColumnWritten ? i + 1 : i);
                    for (int j = 0; j < data.Columns.Count; ++j)
                    {
                        // Every value is stored as text via ToString. DBNull becomes "", and
                        // numbers and dates become strings, not numeric cells.
                        row.CreateCell(j).SetCellValue(data.Rows[i][j].ToString());
                    }
                    ++count;
                }
                // Writes into fs, which stays open until Dispose.
                workbook.Write(fs); //写入到excel
                return count;
            }
            catch (Exception e)
            {
                // Any exception yields -1, and the exception itself is discarded.
                return -1;
            }
        }
        /// <summary>
        /// 将Excel文件导出到DataTable
        /// </summary>
        public DataTable ExcelToDataTable(string sheetName, bool isFirstRowColumn)
        {
            ISheet sheet = null;
            DataTable data = new DataTable();
            int startRow = 0;
            try
            {

                // Opened for reading and kept open until Dispose.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // ".xlsx" must be tested first because ".xls" is also found inside "a.xlsx". A
                // name with neither leaves workbook unset, so the next call throws and the method
                // returns null.
                if (fileName.IndexOf(".xlsx") > 0)
                    workbook = new XSSFWorkbook(fs);
                else if (fileName.IndexOf(".xls") > 0)
                    workbook = new HSSFWorkbook(fs);
                // A null or unknown sheetName falls back to the first sheet.
                if (sheetName != null)
                {
                    sheet = workbook.GetSheet(sheetName);
                    if (sheet == null)
                    {
                        sheet = workbook.GetSheetAt(0);
                    }
                }
                else
                {
                    sheet = workbook.GetSheetAt(0);
                }
                if (sheet != null)
                {
                    IRow firstRow = sheet.GetRow(0);
                    // LastCellNum is one past the last cell index: cells in columns A to C give 3.
                    // This first row fixes the column count for every later row.
                    int cellCount = firstRow.LastCellNum;
                    //一行最后一个cell的编号 即总的列数


                    int j;
                    if (isFirstRowColumn)
                    {
                        // Null header cells add no column. A header that is not text makes
                        // StringCellValue throw, and a repeated name throws
                        // DuplicateNameException; either way the method returns null.
                        for (j = firstRow.FirstCellNum; j < cellCount; ++j)
                        {
                            ICell cell = firstRow.GetCell(j);
                            if (cell != null)
                            {
                                string cellValue = cell.StringCellValue;
                                if (cellValue != null)
                                {
                                    DataColumn column = new DataColumn(cellValue);
                                    data.Columns.Add(column);
                                }
                            }
                        }
                        // With a header, data starts on the row after FirstRowNum.
                        startRow = sheet.FirstRowNum + 1;
                    }
                    else
                    {
                        // Unnamed columns get DataTable's default names Column1, Column2 and so
                        // on.
                        for (j = 0; j < cellCount; ++j)
                            data.Columns.Add();
                        startRow = sheet.FirstRowNum;
                    }

                    //最后一行的标号
                    int rowCount = sheet.LastRowNum;
                    // Inclusive bound, because LastRowNum is the index of the last row, not a
                    // count.
                    for (int i = startRow; i <= rowCount; ++i)
                    {
                        IRow row = sheet.GetRow(i);
                        if (row == null) continue; //没有数据的行默认是null　　　　　　　
                        DataRow dataRow = data.NewRow();
                        // Cells at or beyond cellCount are ignored, so no row can be wider than
                        // the first row.
                        for (j = row.FirstCellNum; j < cellCount; ++j)
                        {
                            if (row.GetCell(j) != null)
                            //同理，没有数据的单元格都默认是null
                            {
                                // Stores the cell's display text as NPOI renders it through
                                // ToString, not a typed value.
                                dataRow[j] = row.GetCell(j).ToString();
                            }
                        }
                        data.Rows.Add(dataRow);
                    }
                }

                // A sheet with no data rows returns a table with columns and no rows. An empty
                // sheet throws at GetRow(0) and returns null through the catch.
                return data;
            }
            catch (Exception ex) { return null; }
        }




        /// <summary>
        /// Closes the stream left open by either method; call it once the helper is done.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The disposed flag makes repeated calls no-ops. The fields are cleared whether or not
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (fs != null)
                        fs.Close();

                }
                fileName = null;
                workbook = null;
                fs = null;
                disposed = true;
            }
        }
    }


    public class NPOIHelper
    {
        /// <summary>
        /// Used by the template path: InitializeWorkbook, WriteToFile and the two-argument
        /// GetCellStyle. Because it is static, calls must not overlap or they would write into each
        /// other's workbook.
        /// </summary>
        private static HSSFWorkbook hssfworkbook;
        /// <summary>
        /// A cell style belongs to the workbook that created it. The cache is cleared each time a
        /// new workbook starts, so a style from an earlier workbook is never handed out.
        /// </summary>
        private static Dictionary<string, ICellStyle> dicCellStyles = new Dictionary<string, ICellStyle>();
        /// <summary>
        /// 下载导入收款单模板
        /// </summary>
        public static void DownloadIMportReceivableTemplate(string savePath, List<MyTemplateColumn> listColumns)
        {
            // Must run before any other step here, because it creates hssfworkbook and empties the
            // style cache.
            InitializeWorkbook();
            // Registers the colour in this workbook's palette and returns the index used for the
            // fill below.
            short PaleBlueColor = GetXLColour(hssfworkbook, Color.FromArgb(0xafeeee));
            var sheet = hssfworkbook.CreateSheet("Sheet1");
            // Passing hssfworkbook first selects the workbook overload. With the defaults, this
            // style is cached under "TopCenter32767" and the next one under "TopCenter" followed
            // by the palette index.
            var cellStyle1 = GetCellStyle(hssfworkbook, hAlign: HorizontalAlignment.Center);
            var cellStyleBorder1 = GetCellStyle(hssfworkbook, hAlign: HorizontalAlignment.Center, bgColor: PaleBlueColor);
            int row = 0;
            IRow rowDate = sheet.CreateRow(row++);
            //列名
            for (int i = 0; i < listColumns.Count; i++)
            {
                var cell = rowDate.CreateCell(i);
                cell.SetCellValue(listColumns[i].ColumnName);
                cell.CellStyle = cellStyleBorder1;
                // Width is counted in 1/256 of a character, so 2 * 256 makes each column two
                // characters wide.
                sheet.SetColumnWidth(i, 2 * 256);
            }
            IRow rowMust = sheet.CreateRow(row++);
            //必须项
            for (int i = 0; i < listColumns.Count; i++)
            {
                var cell = rowMust.CreateCell(i);
                string mustvalue = null;
                if (listColumns[i].MustValues.Count > 0)
                {
                    // The entry at index DictView.NoView is used when the list is long enough,
                    // otherwise the first entry. With NoView at 1, ["a","b"] gives "b" and ["a"]
                    // gives "a".
                    mustvalue = listColumns[i].MustValues.Count > DictView.NoView ? listColumns[i].MustValues[DictView.NoView] : listColumns[i].MustValues[0];
                }
                // A column with no must values is marked with "√".
                cell.SetCellValue(mustvalue ?? "√");
                cell.CellStyle = cellStyle1;
            }
            // Overwrites any existing file at savePath.
            WriteToFile(savePath);
        }


        private static ICellStyle GetCellStyle(
            HorizontalAlignment hAlign = HorizontalAlignment.Left,
            short bgColor = 0)
        {
            // Builds a key such as "Center0" from the alignment and colour, then delegates to the
            // workbook overload on hssfworkbook. InitializeWorkbook must have run first.
            string key = $"{hAlign}{bgColor}";
            if (!dicCellStyles.ContainsKey(key))
            {
                dicCellStyles[key] = GetCellStyle(hssfworkbook, hAlign: hAlign, bgColor: bgColor);
            }
            return dicCellStyles[key];
        }

        private static short GetXLColour(HSSFWorkbook workbook, System.Drawing.Color SystemColour)
        {
            const int OFFSET = 256 - 40;                //调色基准位置（复制来的，什么含义也不知道，就是这么用……）
            if (SystemColour.ToArgb() == System.Drawing.Color.Black.ToArgb()) { return HSSFColor.Black.Index; }

            HSSFPalette palette = workbook.GetCustomPalette();
            // The slot is chosen from the red component alone: R = 10 gives index 216 + 10 = 226.
            HSSFColor XlColour = palette.GetColor((short)(OFFSET + SystemColour.R));
            // The slot is written only while it is empty. A later colour with the same red but a
            // different green or blue gets the colour that already sits there.
            if (XlColour == null)
            {
                palette.SetColorAtIndex((short)(OFFSET + SystemColour.R), SystemColour.R, SystemColour.G, SystemColour.B);
            }
            // Returns the index whether the slot was just written or was already set.
            return (short)(OFFSET + SystemColour.R);
        }

        private static void WriteToFile(string savePath)
        {

            // FileMode.Create overwrites an existing file, and the using block closes it after
            // Write.
            using (FileStream excelFile = new FileStream(savePath, FileMode.Create, FileAccess.Write))
            {
                hssfworkbook.Write(excelFile);
                excelFile.Close();
            }
        }

        private static void InitializeWorkbook()
        {
            hssfworkbook = new HSSFWorkbook();
            // Cached styles belong to the previous workbook, so the cache must be emptied along
            // with it.
            dicCellStyles.Clear();

            //create a entry of DocumentSummaryInformation
            DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
            dsi.Company = "NPOI Team";
            hssfworkbook.DocumentSummaryInformation = dsi;

            //create a entry of SummaryInformation
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Subject = "NPOI SDK Example";
            hssfworkbook.SummaryInformation = si;
        }

        /// <summary>
        /// 从Excel文件导入到DataTable
        /// </summary>
        /// <param name="filePath">excel文件路径</param>
        public static DataTable ExcelToDataTable(string filePath, bool isDateHasTime = false)
        {
            DataTable dt = new DataTable();
            // Opened outside the try, so a missing or locked file throws its own exception, not
            // the wrapped "读取Excel失败" one.
            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {

                IWorkbook wk = null;

                string extension = System.IO.Path.GetExtension(filePath);

                try
                {
                    // An ordinal, case-sensitive match: only ".xls" gets HSSF. ".XLS" or any other
                    // extension is parsed as XSSF and, if the content does not match, fails with
                    // the wrapped exception.
                    if (extension.Equals(".xls"))
                    {   //把xls文件中的数据写入wk中
                        wk = new HSSFWorkbook(fs);
                    }
                    else
                    {
                        wk = new XSSFWorkbook(fs);  //使用流
                    }

                    // Only the first sheet is read.
                    ISheet sheet = wk.GetSheetAt(0);//获取第一个工作薄
                                                    //头信息

                    IRow header = sheet.GetRow(0);//第一行                
                    // Header width fixes the column count. Cells beyond it in later rows are
                    // ignored.
                    int columns = header.LastCellNum;
                    int rows = sheet.LastRowNum;//最后一行的标号

                    //创建列
                    for (int i = 0; i < columns; i++)
                    {
                        // Every column is typed as string. Repeated header texts throw
                        // DuplicateNameException, which is rethrown wrapped.
                        System.Data.DataColumn dc = new DataColumn(header.GetCell(i)?.ToString(), typeof(string));
                        dt.Columns.Add(dc);
                    }

                    //创建行
                    for (int i = 1; i <= rows; ++i)     //循环所有行 
                    {
                        // Row 0 is taken as the header, so data starts at index 1.
                        IRow row = sheet.GetRow(i);  //获取行数据
                        if (row == null) continue;
                        System.Data.DataRow dr = dt.NewRow();

                        for (int j = 0; j < columns; j++)   //循环所有行的列数据，下标0开始
                        {
                            ICell cell = row.GetCell(j);   //列数据
                            if (cell == null)
                            {
                                dr[j] = null;
                            }
                            else
                            {
                                // The guarded case is checked before the plain Numeric label. A
                                // date-formatted number gets a date string, and any other number
                                // falls through to ToString.
                                switch (cell.CellType)
                                {
                                    //读取单元格的值，并赋给ICell
                                    case CellType.Numeric when DateUtil.IsCellDateFormatted(cell):
                                        // isDateHasTime chooses between date only and date with
                                        // 24-hour time.
                                        dr[j] = cell.DateCellValue?.ToString(isDateHasTime ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd");
                                        break;
                                    case CellType.Blank:
                                    case CellType.String:
                                    case CellType.Numeric:
                                    default:
                                        // Blank, text, plain numeric and every other cell type are
                                        // stored as their ToString text.
                                        dr[j] = cell.ToString();
                                        break;
                                }
                            }
                        }
                        dt.Rows.Add(dr);    //循环一次加一行
                    }

                }
                catch (Exception ex) { throw new Exception("读取Excel失败：" + ex.Message, ex); }
            }

            return dt;
        }
        /// <summary>
        /// 把datagridview数据导出到excel
        /// </summary>
        public static void DataGridViewToExcel(string filePath, DataGridView dgv)
        {
            // Returns without writing anything when the grid is null, has no columns, or the path
            // is null.
            if (dgv != null && dgv.Columns.Count > 0 && filePath != null)
            {
                DataTable dt = new DataTable();
                foreach (DataGridViewColumn item in dgv.Columns)
                {
                    // The header text becomes the column name, so two columns with the same header
                    // text throw DuplicateNameException.
                    DataColumn dc = new DataColumn(item.HeaderText, typeof(string));
                    dt.Columns.Add(dc);
                }
                // If the grid shows its new-row line, that row is part of Rows and is written with
                // empty strings.
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    DataRow dr = dt.NewRow();
                    for (int i = 0; i < row.Cells.Count; i++)
                    {
                        // Cells map to DataTable columns by index, not by display order. Null
                        // becomes "" and all other values are trimmed text.
                        dr[i] = row.Cells[i].Value == null ? "" : row.Cells[i].Value.ToString().Trim();
                    }
                    dt.Rows.Add(dr);
                }
                // The file format then follows the path's extension, as DataTableToExcel decides.
                DataTableToExcel(filePath, dt);
            }
        }

        /// <summary>
        /// DataTable导出到Excel文档
        /// </summary>
        /// <param name="fileName">保存Excel文档路径</param>
        /// <param name="dt">DataTable数据源</param>
        public static void DataTableToExcel(string fileName, DataTable dt, List<CellRangeAddress> merges = null)
        {
            // Only an exact ".xlsx" gives XSSF. ".xls", upper-case extensions and anything else
            // give HSSF.
            string extension = Path.GetExtension(fileName);
            IWorkbook wk = null;
            switch (extension)
            {
                case ".xlsx":
                    wk = new XSSFWorkbook();
                    break;
                case ".xls":
                default:
                    wk = new HSSFWorkbook();
                    break;
            }
            // The cache is shared and workbook-specific, so it is emptied before styles are made
            // for wk.
            dicCellStyles.Clear();
            ISheet s = wk.CreateSheet("Sheet1");//新建sheet
            // Merged regions are registered before any cells exist; the loop below then creates
            // cells to cover them.
            if (merges != null)
                for (int i = 0; i < merges.Count; i++)
                {
                    s.AddMergedRegion(merges[i]);
                }
            int rCount = 0;
            int cCount = 0;
            // Cached under "TopCenter32767", and the next style under "CenterCenter32767".
            // Distinct keys keep the two apart.
            var cellStyle1 = GetCellStyle(wk, hAlign: HorizontalAlignment.Center);
            var cellStyle2 = GetCellStyle(wk, vAlign: VerticalAlignment.Center, hAlign: HorizontalAlignment.Center, isBold: true);
            int colCount = dt.Columns.Count;//列数
            int newRowIndex = 0;
            IRow headerRow = null;
            //是否添加表头
            if (merges != null && merges.Count > 0)
            {
                // Creates one row per merge region, each filled with cells up to that region's
                // LastColumn. Column names go into the last of these rows. With two regions whose
                // LastColumn is 3, rows 0 and 1 get cells 0 to 3, the names go into row 1, and
                // data starts at row 2.
                for (int rowIndex = 0; rowIndex < merges.Count; rowIndex++)
                {
                    headerRow = s.CreateRow(rowIndex);
                    for (int colIndex = 0; colIndex < merges[rowIndex].LastColumn + 1; colIndex++)
                    {
                        headerRow.CreateCell(colIndex);
                    }
                    //行
                    newRowIndex = rowIndex;
                }
                // Despite its name, rowIndex counts columns here. The last region's LastColumn
                // must be at least colCount - 1, or GetCell returns null and the next call throws.
                for (int rowIndex = 0; rowIndex < colCount; rowIndex++)
                {
                    ICell cell = headerRow.GetCell(rowIndex);
                    // Column 0 gets the non-bold centred style; the other header cells are bold
                    // and vertically centred.
                    if (rowIndex == 0)
                    {
                        cell.SetCellValue(dt.Columns[rowIndex].ColumnName);
                        cell.CellStyle = cellStyle1;
                    }
                    else
                    {
                        cell.SetCellValue(dt.Columns[rowIndex].ColumnName);
                        cell.CellStyle = cellStyle2;
                    }


                }
                // Leaves newRowIndex equal to merges.Count, the row after the header row.
                newRowIndex++;
            }
            else
            {
                headerRow = s.CreateRow(0);
                for (int colIndex = 0; colIndex < colCount; colIndex++)
                {
                    ICell cell = headerRow.CreateCell(colIndex);
                    cell.SetCellValue(dt.Columns[colIndex].ColumnName);
                    cell.CellStyle = cellStyle2;
                }
                // Without merges the header is row 0 and data starts at row 1.
                newRowIndex = 1;
            }

            //数据
            foreach (DataRow row in dt.Rows)
            {
                rCount++;
                IRow dataRow = s.CreateRow(newRowIndex++);
                for (int j = 0; j < colCount; j++)
                {
                    ICell cell = dataRow.CreateCell(j);
                    var val = row[j];
                    string value = "";
                    // DateTime values get "yyyy-MM-dd HH:mm:ss". Everything else uses ToString,
                    // which turns DBNull into "".
                    if (val.GetType() == typeof(DateTime))
                        value = ((DateTime)val).ToString("yyyy-MM-dd HH:mm:ss");
                    else
                        value = val.ToString();
                    // Values in the two named columns get a leading apostrophe in their text.
                    if (dt.Columns[j].ColumnName == "部门名称" || dt.Columns[j].ColumnName == "进销存账号")
                        value = "'" + value;
                    // Every data cell is written as a string with the non-bold centred style.
                    cell.SetCellValue(value);
                    //设置cell样式
                    cell.CellStyle = cellStyle1;
                }
            }

            // FileMode.Create overwrites any existing file.
            using (FileStream excelFile = new FileStream(fileName, FileMode.Create))
            {
                wk.Write(excelFile);
            }

            wk.Close();

        }

        /// <summary>
        /// Returns the cached style when its key exists; otherwise it builds a style with its own
        /// font and thin black borders, then caches it.
        /// </summary>
        private static ICellStyle GetCellStyle(
            IWorkbook workbook,
            VerticalAlignment vAlign = VerticalAlignment.Top,
            HorizontalAlignment hAlign = HorizontalAlignment.Left,
            short bgColor = 32767,
                                     bool isBold = false
            )
        {
            // The key is built from alignment and colour only. The defaults with hAlign Center
            // give "TopCenter32767".
            string key = $"{vAlign}{hAlign}{bgColor}";
            if (dicCellStyles.ContainsKey(key))
                return dicCellStyles[key];
            // On a cache miss, a new style and a new font are added to the workbook each time.
            ICellStyle cellStyle = workbook.CreateCellStyle();
            cellStyle.VerticalAlignment = vAlign;
            cellStyle.Alignment = hAlign;
            cellStyle.FillForegroundColor = bgColor;
            var myBorderFont = workbook.CreateFont();

            myBorderFont.FontName = "Malgun Gothic Semilight";
            if (isBold)
                myBorderFont.Boldweight = (short)FontBoldWeight.Bold;
            else
                myBorderFont.Boldweight = (short)FontBoldWeight.Normal;
            cellStyle.SetFont(myBorderFont);

            cellStyle.BorderTop = BorderStyle.Thin;
            cellStyle.BorderBottom = BorderStyle.Thin;
            cellStyle.BorderRight = BorderStyle.Thin;
            cellStyle.BorderLeft = BorderStyle.Thin;

            cellStyle.TopBorderColor = HSSFColor.Black.Index;
            cellStyle.LeftBorderColor = HSSFColor.Black.Index;
            cellStyle.RightBorderColor = HSSFColor.Black.Index;
            cellStyle.BottomBorderColor = HSSFColor.Black.Index;

            dicCellStyles[key] = cellStyle;
            return cellStyle;
        }
        public NPOIHelper() { }
    }

    public class ShortcutHelper
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod()?.ReflectedType);

        private static bool CreateShortcut(string path, string shortcutName, string targetFullPath,
            string startArguments, string description, string hotKey, int windowStyle, string iconLocation)
        {
            //需要安装 Windows Script Host Object Model，并将 Intop.IWshRuntimeLibrary.dll 添加到项目的引用中
            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
            try
            {
                // The shortcut file is path + "\" + shortcutName + ".lnk", and it exists on disk
                // only once Save runs.
                IWshRuntimeLibrary.IWshShortcut shortcut =
                (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(path + "\\" 
                    + shortcutName + ".lnk");
                shortcut.TargetPath = targetFullPath;
                shortcut.WindowStyle = windowStyle;
                shortcut.Description = description;
                shortcut.IconLocation = iconLocation;
                shortcut.Hotkey = hotKey;
                shortcut.Arguments = startArguments;
                // The working directory is the folder that holds the target.
                shortcut.WorkingDirectory = System.IO.Path.GetDirectoryName(targetFullPath);
                shortcut.Save();
            }
            catch (Exception e)
            {
                // Any failure in building or saving the shortcut returns false and discards the
                // exception. Creating WshShell sits outside the try, so a failure there throws to
                // the caller.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes empty arguments, description, hotkey and icon, and window style 1, unchanged.
        /// </summary>
        public static bool CreateShortcut(string path, string shortcutName, string shortcutTargetPath)
        {
            return ShortcutHelper.CreateShortcut(path, shortcutName, shortcutTargetPath, "", "", "", 1, "");
        }
        /// <summary>
        /// Returns the first free shortcut name by recursion: name, then name-1, name-2 and so on.
        /// </summary>
        private static string GetFileNameExits(string name, string path, int n = 0)
        {

            // The folder is listed again at every step. A missing path throws
            // DirectoryNotFoundException.
            var shortcutfilelist = System.IO.Directory.EnumerateFiles(path, "*.lnk");
            var shortcutname = n == 0 ? name : name + "-" + n.ToString();
            // With "App.lnk" and "App-1.lnk" present, the calls test "App", then "App-1", and
            // return "App-2".
            if (shortcutfilelist.Any(f => System.IO.Path.GetFileNameWithoutExtension(f) == shortcutname))
            {
                int num = n + 1;
                return GetFileNameExits(name, path, num);
            }
            return shortcutname;
        }
    }
}
