/*
 * Decrypts text in which each three-character group encodes one number in base 36. The public
 * method splits the key into exponent and modulus. The private overload then decodes each group,
 * raises it to that exponent modulo the modulus, and appends the UTF-8 text of the resulting
 * bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>
    /// 静态全局RSA加密解密辅助类 ，因为要将字符串解密为原密码数据，所以就不提供加密方法了
    /// </summary>
    internal static class RSAHelper
    {
        // 字符串中的符号集
        private const string SYMBOL_STRING = "abcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// 解析公钥或是私钥中的数据
        /// </summary>
        private static void ResolveKey(string key, out byte[] b1, out byte[] b2)
        {
            // The key must hold two Base64 parts separated by a comma, exponent first and modulus
            // second; with no comma, ss[1] throws.
            string[] ss = key.Split(new char[] { ',' });
            b1 = Convert.FromBase64String(ss[0]);
            b2 = Convert.FromBase64String(ss[1]);
        }

        /// <summary>
        /// RSA解密字符串
        /// </summary>
        public static string DecryptString(string encryptString, string key)
        {
            byte[] b1, b2;
            ResolveKey(key, out b1, out b2);
            BigInteger e = new BigInteger(b1);
            BigInteger n = new BigInteger(b2);

            return DecryptString(encryptString, e, n);
        }



        /// <summary>
        /// RSA解密字符串
        /// </summary>
        private static string DecryptString(string encryptString, BigInteger e, BigInteger n)
        {
            var sb = new StringBuilder();
            var curEncryptString = encryptString;
            while (!string.IsNullOrEmpty(curEncryptString))
            {
                // The input length must be a multiple of three, or Substring throws. Each group is
                // a base-36 number in SYMBOL_STRING's order: "a0b" gives 0*1296 + 26*36 + 1 = 937,
                // and "999" gives the largest value, 46655.
                var singleCipherText = curEncryptString.Substring(0, 3);
                var cipherText = SYMBOL_STRING.IndexOf(singleCipherText[0]) * 1296
                    + SYMBOL_STRING.IndexOf(singleCipherText[1]) * 36
                    + SYMBOL_STRING.IndexOf(singleCipherText[2]);
                var c = new BigInteger(cipherText);
                var plainText = c.modPow(e, n);
                sb.Append(Encoding.UTF8.GetString(plainText.getBytes())); // 如果要加密字符串中含有中文就需要用UTF-8 或是Unicode
                // Drops the processed group; the loop ends when nothing is left, so an empty input
                // returns an empty string.
                curEncryptString = curEncryptString.Substring(3);
            }

            return sb.ToString();
        }
    }
}
