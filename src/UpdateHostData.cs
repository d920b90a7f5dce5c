/*
 * Holds the update-server settings as plain properties with no logic. These are version strings,
 * package URLs and MD5 or PRO check values for four updatable parts: the main client, the 验光
 * component, the updater's own check package and the printer component. It also holds API and site
 * addresses and a list of backup hosts. Force is the only property with a default: an instance
 * that never assigns it reports true.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Every member is a public read-write auto-property, so the object can be filled or
    /// overwritten one field at a time, and nothing here validates the values.
    /// </summary>
    public partial class UpdateHostData
    {
        /// <summary>
        /// 强制升级
        /// </summary>
        public bool Force {get; set;} = true;
        /// <summary>
        /// 主程序升级链接
        /// </summary>
        public string ClientBehaviorUrl { get; set; }
        /// <summary>
        /// 主客户端当前版本
        /// </summary>
        public string ClientVersion { get; set; }
        /// <summary>
        /// 主客户端升级json
        /// </summary>
        public string ClientUpdatesUrl { get; set; }
        /// <summary>
        /// 主客户端升级包地址
        /// </summary>
        public string ClientPackageUrl { get; set; }
        /// <summary>
        /// 主客户端升级包MD5校验
        /// </summary>
        public string ClientPackageMd5 { get; set; }
        /// <summary>
        /// 主客户端升级包PRO校验
        /// </summary>
        public string ClientPackagePro { get; set; }
        /// <summary>
        /// 验光升级链接
        /// </summary>
        public string ClientADUrl { get; set; }
        /// <summary>
        /// 验光当前版本
        /// </summary>
        public string ServerVersion { get; set; }
        /// <summary>
        /// 验光升级json
        /// </summary>
        public string ServerUpdatesUrl { get; set; }
        /// <summary>
        /// 验光升级包地址
        /// </summary>
        public string ServerPackageUrl { get; set; }
        /// <summary>
        /// 验光升级包MD5校验
        /// </summary>
        public string ServerPackageMd5 { get; set; }
        /// <summary>
        /// 验光升级包PRO校验
        /// </summary>
        public string ServerPackagePro { get; set; }
        /// <summary>
        /// 验光升级链接
        /// </summary>
        public string ServerADUrl { get; set; }
        /// <summary>
        /// 程序升级配置文件版本
        /// </summary>
        public string UpdateVersion { get; set; }
        /// <summary>
        /// 程序升级校验包
        /// </summary>
        public string UpdatePackageUrl { get; set; }
        /// <summary>
        /// 程序升级校验包MD5
        /// </summary>
        public string UpdatePackageMd5 { get; set; }

        /// <summary>
        /// 打印组件升级版本号
        /// </summary>
        public string PrinterVersion { get; set; }
        /// <summary>
        /// 打印组件升级包
        /// </summary>
        public string PrinterPackageUrl { get; set; }
        /// <summary>
        /// 打印组件升级包MD5
        /// </summary>
        public string PrinterPackageMd5 { get; set; }
        /// <summary>
        /// 打印组件升级包PRO校验
        /// </summary>
        public string PrinterPackagePro { get; set; }

        /// <summary>
        /// Not initialised here, so it stays null until something assigns it; callers must check
        /// for null before iterating.
        /// </summary>
        public List<string> BackupHosts { get; set; }

        public string ClientLicense { get; set; } // 授权执照下载链接

        public string Api { get; set; } // 用于跳转浏览器的API链接

        public string ServerApi { get; set; } // 服务提供API链接

        /// <summary>
        /// ServerAddress, WebSite and WebUrl carry the same trailing note, but nothing here ties
        /// them together, so each one is set independently.
        /// </summary>
        public string ServerAddress { get; set; } // 客户端本身的域名
        /// <summary>
        /// 客户端本身的域名，根据终端类型不同，生成可访问的地址
        /// </summary>
        public string WebSite { get; set; } // 客户端本身的域名

        public string WebUrl { get; set; } // 客户端本身的域名

        public string LicenseUpdateUrl { get; set; } // 授权验证URL，由于翻译问题，这个URL单独配置。
    }
}
