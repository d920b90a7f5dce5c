/*
 * Decrypts Base64 AES-CBC ciphertext with PKCS7 padding. The key and IV strings are used as raw
 * UTF-8 bytes. The result is decoded as UTF-8 text. Every step runs inside one try block, so any
 * thrown error ends in the catch.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Web
{
   public class AESHelper
    {
        public static string AESDecrypt(string encryptedText, string iv, string key)
        {
            try
            {
                byte[] ivBytes = Encoding.UTF8.GetBytes(iv);
                byte[] keyBytes = Encoding.UTF8.GetBytes(key);
                // A string that is not valid Base64 throws FormatException here.
                byte[] byteText = Convert.FromBase64String(encryptedText);

                byte[] decryptedBytes;
                using (var aes = CreateAes(keyBytes, ivBytes))
                using (var memoryStream = new MemoryStream(byteText))
                using (var cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    // The buffer is sized to the ciphertext length because the PKCS7 plaintext is
                    // always shorter. For example, 32 ciphertext bytes can hold at most 31 text
                    // bytes.
                    byte[] plainBuffer = new byte[byteText.Length];
                    // Reads until the stream ends, as one read may return part of the text. The
                    // count read trims off the unused space and the padding, so only real
                    // plaintext bytes are copied.
                    int segmentBytesCount = 0, read;
                    while ((read = cryptoStream.Read(plainBuffer, segmentBytesCount, plainBuffer.Length - segmentBytesCount)) > 0) //从解密流中读取特定的区域的字节
                        segmentBytesCount += read;
                    decryptedBytes = new byte[segmentBytesCount];
                    Array.Copy(plainBuffer, decryptedBytes, segmentBytesCount);
                }
                return Encoding.UTF8.GetString(decryptedBytes);
            }
            catch (Exception ex)
            {
                return encryptedText; 
            }

        }

        /// <summary>
        /// The Key setter throws unless the UTF-8 key is 16, 24 or 32 bytes long, and the IV setter
        /// throws unless the IV is 16 bytes.
        /// </summary>
        private static Aes CreateAes(byte[] key, byte[] iv)
        {
            Aes cipher = Aes.Create();
            cipher.Mode = CipherMode.CBC;
            cipher.BlockSize = 128;
            cipher.Padding = PaddingMode.PKCS7;
            cipher.Key = key;
            cipher.IV = iv;
            return cipher;
        }
    
}
}
