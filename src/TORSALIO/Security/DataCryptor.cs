/*
 * Holds the byte-level helpers the program's service calls rely on: AES encryption with a random
 * IV stored ahead of the ciphertext, BinaryFormatter serialization of objects such as string
 * lists, lowercase hex SHA-256 and MD5 digests of UTF-8 text, and zip extraction. A typical
 * request runs ObjectToBytes, then Encrypt with a key string made by getSHA256. The receiver
 * reverses it with Decrypt and BytesToObject under the same key string. No state is kept between
 * calls.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace TORSALIO.Security
{
    /// <summary>
    /// 資料加解密、雜湊、序列化與解壓縮
    /// </summary>
    public static class DataCryptor
    {
        #region 加解密
        /// <summary>
        /// 以任意字串為金鑰進行 AES 加密，輸出為 IV + 密文
        /// </summary>
        public static byte[] Encrypt(byte[] data, string key)
        {
            using (Aes aes = CreateAes(key))
            {
                // CreateAes hashes the key string, so a key of any length gives a 256-bit key. A
                // fresh IV on each call means sealing the same data twice gives different bytes.
                aes.GenerateIV();
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    // The CryptoStream must be disposed before ms.ToArray, because disposing
                    // writes the final padded block. PKCS7 grows the ciphertext to the next
                    // multiple of 16, so 20 bytes of data yield 16 IV bytes plus 32, which is 48
                    // in all.
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(data, 0, data.Length);
                    }
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// 解密 Encrypt 的輸出，金鑰錯誤時丟出 CryptographicException
        /// </summary>
        public static byte[] Decrypt(byte[] data, string key)
        {
            using (Aes aes = CreateAes(key))
            {
                // The IV length follows the block size, 128 bits for AES, so the first 16 bytes
                // are read back as the IV and the rest is decrypted in one call; input shorter
                // than 16 bytes makes Array.Copy throw.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    // TransformFinalBlock checks and strips the PKCS7 padding, which is where a
                    // wrong key usually fails.
                    return dec.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (SHA256 sha = SHA256.Create())
            {
                // The AES key is the SHA-256 of the key string's UTF-8 bytes, 32 bytes; callers
                // that pass getSHA256 output therefore hash twice.
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }
        #endregion

        #region 序列化
        public static byte[] ObjectToBytes(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        public static object BytesToObject(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }
        #endregion

        #region 雜湊
        public static string getSHA256(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        public static string getMD5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        private static string ToHex(byte[] hash)
        {
            StringBuilder sb = new StringBuilder();
            // Each byte becomes two lowercase hex digits, e.g. 10 gives "0a", so SHA-256 yields 64
            // characters and MD5 yields 32.
            foreach (byte b in hash) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
        #endregion

        #region 解壓縮
        /// <summary>
        /// 將 zip 檔解壓縮到資料夾，已存在的檔案會被覆寫
        /// </summary>
        public static void ZipDecompress(string zipFile, string folder)
        {
            using (ZipArchive zip = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string target = Path.Combine(folder, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    if (entry.Name != "") entry.ExtractToFile(target, true);
                }
            }
        }
        #endregion
    }
}
