/*
 * Turns registration codes stored in License_T into LicenseEntry objects and picks the one the
 * program runs under. CurrentLicensesList reads every row. GetLicenseEntry decrypts each row with
 * SharedProvider.DecryptBySelfKey and parses the XML, then ModuleLicense.Instance.Valid rejects
 * entries, which are dropped. CurrentLicense and CurrentLicenseIncludeExpired choose the latest
 * Expired_Date from that list, and the Current* properties read single fields of CurrentLicense,
 * falling back to UnLicensed or an empty string. Other members query stored USB records in
 * RegInfo_T, wipe the stored registration tables and read one WMI value; callers share one object
 * through Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Common.Properties;
using System.Management;

namespace Common
{
    /// <summary>
    /// 注册码帮助类
    /// </summary>
    public class LicenseHelper
    {
        /// <summary>
        /// These texts also serve as error identities: CurrentLicenseIncludeExpired compares
        /// UnparseLicenseError with them by value, so editing a text changes which entries that
        /// filter accepts.
        /// </summary>
        public const string ERROR_MESSAGE_EMPTY = "注册码内容为空";
        public const string ERROR_MESSAGE_NULL = "无效的注册码";
        public const string ERROR_MESSAGE_TYPE = "无法识别的授权类型";
        public const string ERROR_MESSAGE_DIFF_MACCODE = "注册码中绑定的电脑与当前电脑不匹配";
        public const string ERROR_MESSAGE_DIFF_UPANCODE = "注册码中绑定的U盘与当前电脑插入的U盘不匹配";
        public const string ERROR_MESSAGE_DIFF_SOFT = "注册码中绑定的软件与当前软件不匹配";
        public const string ERROR_MESSAGE_EXPIRED = "注册码已过期";
        public const string ERROR_MESSAGE_NOTSTART = "注册码尚未到生效时间";
        private string publicKey = "<PUBLIC_KEY>";
        public static LicenseHelper Instance = new LicenseHelper();

        /// <summary>
        /// 是否已授权：存在当前有效的注册码
        /// </summary>
        public static bool Check()
        {
            return Instance.CurrentLicense != null;
        }

        /// <summary>
        /// Holds the chosen entry once one is found; from then on the getter returns it without
        /// reading the table again, and nothing in this class clears it, so LicenseChange leaves it
        /// in place.
        /// </summary>
        private LicenseEntry currentLicense;
        public LicenseEntry CurrentLicense
        {
            get
            {
                // A null result is never stored, so while no entry qualifies, every read goes back
                // to the database.
                if (currentLicense != null)
                    return currentLicense;

                // Null means License_T has no rows; an empty list means rows exist but none passed
                // validation, and the Any check below turns that into null as well.
                var licenseList = CurrentLicensesList;
                if (licenseList == null)
                    return null;
                // Enable is read from the entry itself; only enabled entries compete.
                var license = from m in licenseList
                              where m.Enable
                              select m;
                if (!license.Any())
                {
                    return null;
                }

                // Takes the greatest Expired_Date; ties keep the earlier list position because
                // LINQ ordering is stable, and the list already arrives sorted by ExpiredLongDate.
                return currentLicense = (from m in license
                                         orderby m.Expired_Date descending
                                         select m).FirstOrDefault();
            }
        }

        private LicenseEntry currentLicenseIncludeExpired;
        /// <summary>
        /// Like CurrentLicense, but chooses among entries whose recorded error is none of the
        /// messages listed below and does not require Enable; the choice is kept in its own field.
        /// </summary>
        public LicenseEntry CurrentLicenseIncludeExpired
        {
            get
            {
                if (currentLicenseIncludeExpired != null)
                    return currentLicenseIncludeExpired;

                var licenseList = CurrentLicensesList;
                if (licenseList == null)
                    return null;
                // Every message constant except ERROR_MESSAGE_EXPIRED is excluded, so an entry
                // whose error is exactly the expired text survives this filter.
                var license = from m in licenseList
                              where m.UnparseLicenseError != ERROR_MESSAGE_NOTSTART
                              && m.UnparseLicenseError != ERROR_MESSAGE_DIFF_MACCODE
                              && m.UnparseLicenseError != ERROR_MESSAGE_NULL
                              && m.UnparseLicenseError != ERROR_MESSAGE_TYPE
                              && m.UnparseLicenseError != ERROR_MESSAGE_EMPTY
                              && m.UnparseLicenseError != ERROR_MESSAGE_DIFF_UPANCODE
                              && m.UnparseLicenseError != ERROR_MESSAGE_DIFF_SOFT
                              select m;
                if (!license.Any())
                {
                    return null;
                }

                return currentLicenseIncludeExpired = (from m in license
                                                       orderby m.Expired_Date descending
                                                       select m).FirstOrDefault();
            }
        }

        private List<LicenseEntry> currentLicenseList;

        /// <summary>
        /// Returns null when License_T has no rows, otherwise a new list of the entries that passed
        /// IsLicenseEntryEnabled, ordered by ExpiredLongDate with the latest first.
        /// </summary>
        public List<LicenseEntry> CurrentLicensesList
        {
            get
            {
                if (currentLicenseList != null)
                    return currentLicenseList;

                // Only License_Content is read; each value is the encrypted text that
                // GetLicenseEntry expects.
                var licenseContent = SharedHelper.DbHelper.ExecuteDataTable("Select License_Content from License_T");
                if (licenseContent == null || licenseContent.Rows.Count <= 0)
                    return null;
                List<LicenseEntry> list = new List<LicenseEntry>();
                for (int i = 0; i < licenseContent.Rows.Count; i++)
                {
                    var error = string.Empty;
                    // Rejected codes come back as null and are left out. Parsing exceptions are
                    // not caught here, so one stored code whose XML lacks a required node makes
                    // this whole getter throw.
                    var tempLicense = IsLicenseEntryEnabled(licenseContent.Rows[i]["License_Content"].ToString(), out error);
                    if (tempLicense != null)
                    {
                        list.Add(tempLicense);
                    }
                }

                // The comparison subtracts a's value from b's, so a later ExpiredLongDate sorts
                // first: for a = 100 and b = 200 it returns 100, which places b ahead of a.
                list.Sort((a, b) => { return (int)(b.ExpiredLongDate - a.ExpiredLongDate); });
                return list;
            }
        }

        /// <summary>
        /// 当前授权类型
        /// </summary>
        public LicenseType CurrentLicenseType
        {
            get
            {
                // UnLicensed covers both an empty License_T and a table where no code passes
                // validation or is enabled.
                if (CurrentLicense == null)
                    return LicenseType.UnLicensed;
                else
                    return CurrentLicense.LicenseType;
            }
        }

        /// <summary>
        /// 当前激活码
        /// </summary>
        public string CurrentLicenseCode
        {
            get
            {
                // An empty string can mean either that there is no current entry or that the
                // entry's own field is empty; the accessors below behave the same way.
                if (CurrentLicense == null)
                    return string.Empty;
                else
                    return CurrentLicense.LicenseCode;
            }
        }

        /// <summary>
        /// 获取注册码内产品版本号
        /// </summary>
        public string CurrentLicenseCodeVersion
        {
            get
            {
                if (CurrentLicense == null)
                {
                    return string.Empty;
                }
                else
                {
                    return CurrentLicense.LicenseCodeVersion;
                }
            }
        }

        /// <summary>
        /// 当前机器码
        /// </summary>
        public string CurrentMachineCode
        {
            get
            {
                if (CurrentLicense == null)
                    return string.Empty;
                else
                    return CurrentLicense.MachineCode;
            }
        }

        /// <summary>
        /// 获取机器码的版本号
        /// </summary>
        public string CurrentMachineCodeVersion
        {
            get
            {
                if (CurrentLicense == null)
                {
                    return string.Empty;
                }
                else
                {
                    return CurrentLicense.MachineCodeVersion;
                }
            }
        }

        /// <summary>
        /// 获取U盘激活的U盘特征码的版本号
        /// </summary>
        public string CurrentUsbCodeVersion
        {
            get
            {
                if (CurrentLicense == null)
                {
                    return string.Empty;
                }
                else
                {
                    return CurrentLicense.UsbCodeVersion;
                }
            }
        }
        /// <summary>
        /// 获取注册码的产品序列号
        /// </summary>
        public string CurrentLicenseVersion
        {
            get
            {
                if (CurrentLicense == null)
                {
                    return string.Empty;
                }
                else
                {
                    return CurrentLicense.LicenseVersion.ToString();
                }
            }
        }

        /// <summary>
        /// 清除本地保存的全部授权信息
        /// </summary>
        /// <returns></returns>
        public bool LicenseChange()
        {
            //删除保存过的所有授权信息
            var deleteLicense = SharedHelper.DbHelper.ExecuteNonQuery("delete from License_T");

            //删除保存过的U盘及对应授权码
            var deleteRegInfo = SharedHelper.DbHelper.ExecuteNonQuery("delete from RegInfo_T");

            //删除本地保存的服务器授权时间
            var delTimeRecord = SharedHelper.DbHelper.ExecuteNonQuery("delete from TimeRecord_T");

            //删除本地保存的服务器授权信息
            var delSrvtimeAuthRecord = SharedHelper.DbHelper.ExecuteNonQuery("delete from SrvTimeAuthRecord_T");

            // Returns true whenever all four deletes complete, whatever their row counts. An
            // exception from any delete propagates without undoing the deletes before it.
            return true;
        }

        /// <summary>
        /// 获取已插入的U盘的UsbCode_A,UsbCode_B,UsbCode_C列表
        /// </summary>
        /// <returns></returns>
        public List<DictionaryEntry> GetUpanList()
        {
            throw new TipException(10001);
        }

        /// <summary>
        /// 判断当前插入U盘是否已插入
        /// </summary>
        /// <param name="upanCode"></param>
        /// <returns></returns>
        public int IsUpanConnected(string upanCode)
        {
            // The FLOPPYSTOR_CODE resource value counts as connected without a database lookup,
            // and this test runs before the blank check.
            if (string.Equals(upanCode, Resources.FLOPPYSTOR_CODE))
                return 1;
            if (string.IsNullOrWhiteSpace(upanCode))
            {
                return 0;
            }

            // Counts RegInfo_T rows that hold the code in any of the three UsbCode columns, so the
            // result can exceed 1 when several rows match. The same value is bound under three
            // names because each placeholder is its own parameter.
            return SharedHelper.DbHelper
                .ExecuteScalar("select count(1) from RegInfo_T where UsbCode_A=@UsbCode_A or UsbCode_B=@UsbCode_B or UsbCode_C=@UsbCode_C",
                              new System.Data.SQLite.SQLiteParameter("@UsbCode_A", upanCode),
                              new System.Data.SQLite.SQLiteParameter("@UsbCode_B", upanCode),
                              new System.Data.SQLite.SQLiteParameter("@UsbCode_C", upanCode)).ToInt32();
        }

        /// <summary>
        /// 获取新的U盘激活码
        /// </summary>
        /// <returns></returns>
        public string GetNewUpanCodeByIndex(int index)
        {
            throw new TipException(10002);
        }

        /// <summary>
        /// 获取指定U盘的信息
        /// </summary>
        /// <param name="upanCode"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetUpanInfo(string upanCode)
        {
            // Matches the code against all three UsbCode columns, the same way IsUpanConnected
            // does, and returns null when nothing matches.
            var dt = SharedHelper.DbHelper.ExecuteDataTable("select * from RegInfo_T where UsbCode_A=@UsbCode_A or UsbCode_B=@UsbCode_B or UsbCode_C=@UsbCode_C",
                              new System.Data.SQLite.SQLiteParameter("@UsbCode_A", upanCode),
                              new System.Data.SQLite.SQLiteParameter("@UsbCode_B", upanCode),
                              new System.Data.SQLite.SQLiteParameter("@UsbCode_C", upanCode));
            if (dt == null || dt.Rows.Count <= 0)
                return null;
            // Only the first matching row is copied. All six columns must exist in RegInfo_T or
            // the row indexer throws, and a NULL column becomes an empty string through
            // DBNull.ToString.
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("BrandId", dt.Rows[0]["BrandId"].ToString());
            data.Add("ProductId", dt.Rows[0]["ProductId"].ToString());
            data.Add("MaccCode", dt.Rows[0]["MaccCode"].ToString());
            data.Add("UsbCode_A", dt.Rows[0]["UsbCode_A"].ToString());
            data.Add("UsbCode_B", dt.Rows[0]["UsbCode_B"].ToString());
            data.Add("UsbCode_C", dt.Rows[0]["UsbCode_C"].ToString());

            return data;
        }
        /// <summary>
        /// 获取加密锁中的相关信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetDogInfo()
        {
            throw new TipException(10004);
        }

        /// <summary>
        /// 解析注册码字符窜
        /// </summary>
        /// <param name="licenseContent"></param>
        /// <returns></returns>
        public LicenseEntry GetLicenseEntry(string licenseContent)
        {
            // The decrypted text must be the XML that GetLicenseEntryFromDecryptString reads; text
            // that is not well-formed XML yields an UnLicensed entry instead of an exception.
            var decryptString = SharedProvider.DecryptBySelfKey(licenseContent);

            var license = GetLicenseEntryFromDecryptString(decryptString);
            // Keeps the original encrypted text on the entry when parsing left EncodeLicense
            // blank.
            if (string.IsNullOrWhiteSpace(license.EncodeLicense))
            {
                license.EncodeLicense = licenseContent;
            }

            //特定机器绑定
            if (license.MachineCode == "0000000000000000")
            {
                license.MachineCode = string.Empty;
            }
            return license;
        }

        /// <summary>
        /// 解析注册码
        /// </summary>
        /// <param name="licenseContent"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public LicenseEntry IsLicenseEntryEnabled(string licenseContent, out string error)
        {
            // Validation is left to ModuleLicense.Instance.Valid, where an empty or whitespace
            // result means valid. The error is stored on the entry either way, but a rejected
            // entry is not returned, so the caller sees the reason only through error.
            var license = GetLicenseEntry(licenseContent);
            error = ModuleLicense.Instance.Valid(license);
            license.UnparseLicenseError = error;
            if (!string.IsNullOrWhiteSpace(error))
            {
                return null;
            }

            return license;
        }

        /// <summary>
        /// 捕获异常的注册码类型信息
        /// </summary>
        /// <param name="decryptString"></param>
        /// <returns></returns>
        private LicenseEntry GetLicenseEntryFromDecryptString(string decryptString)
        {
            var doc = new XmlDocument();
            try
            {
                doc.LoadXml(decryptString);
            }
            catch
            {
                // Text that is not well-formed XML gives a default UnLicensed V1 entry rather than
                // an exception.
                return new LicenseEntry(LicenseType.UnLicensed, LicenseVersion.V1, null);
            }

            var node = doc.SelectNodes("FeaturesDesc/Features/Feature");
            if (node == null)
                return new LicenseEntry(LicenseType.UnLicensed, LicenseVersion.V1, null);

            // Starts from UnLicensed V1; with no Feature nodes, this default is returned
            // unchanged.
            var licenseEntry = new LicenseEntry(LicenseType.UnLicensed, LicenseVersion.V1, null);

            //授权报文版本
            foreach (XmlNode item in node)
            {
                // Every Feature overwrites the same entry, so with several Feature nodes the last
                // one wins. Nodes read here without a null check (Product, Version, the History
                // children, the Type attribute, FeaturesDesc/Id and one node of each Time pair)
                // must exist, or a NullReferenceException leaves this method.
                licenseEntry.Product = item.SelectSingleNode("Product").InnerText;
                licenseEntry.Description = item.SelectSingleNode("History/Description").InnerText;
                string version = item.SelectSingleNode("Version").InnerText;
                LicenseVersion licenseVersion;
                // Version is matched case-sensitively, so a lower-case spelling of a member name
                // fails; any text that does not parse falls back to V1.
                if (!Enum.TryParse(version, false, out licenseVersion))
                    licenseEntry.LicenseVersion = LicenseVersion.V1;
                else
                    licenseEntry.LicenseVersion = licenseVersion;

                // DateTime.Parse uses the current culture and throws FormatException on text it
                // cannot read; the exception is not caught.
                licenseEntry.CreateDate = DateTime.Parse(item.SelectSingleNode("History/CreationDate").InnerText);
                licenseEntry.MaccCode = item.SelectSingleNode("History/MaccCode").InnerText;
                licenseEntry.UsbCode_A = item.SelectSingleNode("History/UsbCode_A").InnerText;
                licenseEntry.UsbCode_B = item.SelectSingleNode("History/UsbCode_B").InnerText;
                licenseEntry.UsbCode_C = item.SelectSingleNode("History/UsbCode_C").InnerText;
                licenseEntry.Custom = item.SelectSingleNode("History/Custom").InnerText;
                // BrandId, ProductID and MachineCode are optional: a missing BrandId becomes
                // 0000000, a missing ProductID becomes 00 and a missing MachineCode becomes an
                // empty string.
                licenseEntry.BrandId = item.SelectSingleNode("BrandId") != null ? item.SelectSingleNode("BrandId").InnerText : "0000000";
                // StartDateTime is preferred, and StartDate is used only when it is absent;
                // EndDateTime and EndDate work the same way for Expired_Date.
                licenseEntry.Start_Date = item.SelectSingleNode("Time/StartDateTime") != null ? item.SelectSingleNode("Time/StartDateTime").InnerText
                                                                                              : item.SelectSingleNode("Time/StartDate").InnerText;
                licenseEntry.Expired_Date = item.SelectSingleNode("Time/EndDateTime") != null ? item.SelectSingleNode("Time/EndDateTime").InnerText
                                                                                              : item.SelectSingleNode("Time/EndDate").InnerText;
                // Type is parsed ignoring case, unlike Version, and an unknown name throws
                // ArgumentException instead of falling back.
                licenseEntry.LicenseType = (LicenseType)Enum.Parse(typeof(LicenseType), item.Attributes["Type"].Value, true);
                licenseEntry.Builder = "TORRETRO-内部";
                licenseEntry.OEM = "TORRETRO-内部";
                licenseEntry.ProductId = item.SelectSingleNode("ProductID") != null ? item.SelectSingleNode("ProductID").InnerText : "00";
                licenseEntry.MachineCode = item.SelectSingleNode("MachineCode") != null ? item.SelectSingleNode("MachineCode").InnerText : string.Empty;
                // The code is read from the document root, not from the Feature, so every Feature
                // yields the same LicenseCode.
                licenseEntry.LicenseCode = doc.SelectSingleNode("FeaturesDesc/Id").InnerText;//注册码目前没有版本的设置
            }

            return licenseEntry;
        }

        #region Wmi

        /// <summary>
        /// 获取Wmi指定表中的指定列的值
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public string getValueFromWmi(string tableName, string columnName)
        {
            // tableName is a WMI class name such as Win32_BaseBoard, and columnName is one of its
            // properties.
            ManagementClass cimobject = new ManagementClass(tableName);
            ManagementObjectCollection moc = cimobject.GetInstances();
            string str = null;
            // Only the first instance is read, because the loop breaks at once. No instances gives
            // null, while a property whose value is null throws NullReferenceException.
            foreach (ManagementObject mo in moc)
            {
                str = mo.Properties[columnName].Value.ToString();
                break;
            }
            return str;
        }
        #endregion

        /// <summary>
        /// 捕获授权码错误信息
        /// </summary>
        /// <returns></returns>
        public string CurrentLicenseError()
        {
            // Falls back to a fixed message when no entry qualifies; otherwise returns the error
            // text recorded on the chosen entry, which may be empty.
            if (CurrentLicenseIncludeExpired == null)
                return "未注册或注册已过期";
            return CurrentLicenseIncludeExpired.UnparseLicenseError;
        }
    }
}
