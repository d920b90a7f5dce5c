/*
 * Exposes product identity and branding as static read-only properties: brand, product id and
 * name, manufacturer, web site, contact details and images. Each property returns a private static
 * field; the static constructor fills the product and contact fields from LocalConfigHelper and
 * the icon with the default one, while BrandId, ProductIconPng and QrCode stay null. IsVS and
 * IsJDK are derived from BrandId by comparing it with fixed strings. ConvertToIcon turns an image into an Icon, falling back to the built-in default icon.
 */
using System.IO;
using System.Drawing;
using Common.Properties;

namespace Common
{
    public class LocalSettingHelper
    {
        /// <summary>
        /// Both values are produced once, during static initialisation, by
        /// SharedMethods.DecryptBase64 followed by ToString. A failure there makes the type
        /// initializer fail, so every later use of this class throws TypeInitializationException.
        /// </summary>
        internal static readonly string brandId_vs = SharedMethods.DecryptBase64("MTUwMzAx").ToString();//vs产品的BrandId
        internal static readonly string brandId_jdk = SharedMethods.DecryptBase64("MTUwODAx").ToString();//JDK产品的BrandId
        private static string brandId = null;

        static LocalSettingHelper()
        {
            productId = LocalConfigHelper.ProductId;
            productName = LocalConfigHelper.ProductName;
            manufacturer = LocalConfigHelper.Manufacturer;
            webSite = LocalConfigHelper.WebSite;
            contactName = LocalConfigHelper.ContactName;
            contactValue = LocalConfigHelper.ContactValue;
            productIcon = ConvertToIcon(null);
        }


        public static bool IsVS
        {
            get
            {
                // Compares BrandId with these literals by exact, case-sensitive equality, not with
                // brandId_vs; a null BrandId makes both IsVS and IsJDK false.
                return BrandId == "VS" || BrandId == "1503" ||
                       BrandId == "JDKVS" || BrandId == "1508" ||
                       BrandId == "上海汇众";
            }
        }

        public static bool IsJDK
        {
            get
            {
                // 1508 appears in both lists, so that BrandId makes IsVS and IsJDK true together;
                // code that tests one flag before the other takes whichever branch comes first.
                return BrandId == "JDK" || BrandId == "1505" || BrandId == "1508";
            }
        }

        /// <summary>
        /// 产品标识
        /// </summary>
        public static string BrandId
        {
            get
            {
                return brandId;
            }
        }

        private static string productId = null;
        /// <summary>
        /// 产品名
        /// </summary>
        public static string ProductId
        {
            get
            {
                return productId;
            }
        }

        private static string productName = null;
        /// <summary>
        /// 产品名
        /// </summary>
        public static string ProductName
        {
            get
            {
                return productName;
            }
        }

        private static string manufacturer = null;
        /// <summary>
        /// 制造商
        /// </summary>
        public static string Manufacturer
        {
            get
            {
                return manufacturer;
            }
        }

        private static string webSite = null;
        /// <summary>
        /// 首页地址
        /// </summary>
        public static string WebSite
        {
            get
            {
                return webSite;
            }
        }

        private static string contactName = null;
        /// <summary>
        /// 联系人
        /// </summary>
        public static string ContactName
        {
            get
            {
                return contactName;
            }
        }

        private static string contactValue = null;
        /// <summary>
        /// 联系方式
        /// </summary>
        public static string ContactValue
        {
            get
            {
                return contactValue;
            }
        }

        private static Icon productIcon = null;
        /// <summary>
        /// 软件图标
        /// </summary>
        public static Icon ProductIcon
        {
            get
            {
                return productIcon;
            }
        }

        private static Image productIconPng = null;
        /// <summary>
        /// 软件png格式图标
        /// </summary>
        public static Image ProductIconPng
        {
            get
            {
                return productIconPng;
            }
        }

        private static Image qrCode = null;
        /// <summary>
        /// 二维码
        /// </summary>
        public static Image QrCode
        {
            get
            {
                return qrCode;
            }
        }

        /// <summary>
        /// 图片转Icon
        /// </summary>
        /// <returns></returns>
        static private Icon ConvertToIcon(Image image, bool nullTonull = false)
        {
            // Three cases: with nullTonull set, a null image gives null; a null image otherwise
            // gives Resources.Default_Product_Icon; any other image is saved in icon format to a
            // memory stream and read back as a new Icon.
            if (nullTonull && image == null)
            {
                return null;
            }
            MemoryStream ms = new MemoryStream();
            Icon hico;
            if (image == null)
                hico = Resources.Default_Product_Icon;
            else
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Icon);
                ms.Position = 0;
                hico = new Icon(ms);
            }
            return hico;
        }
    }
}
