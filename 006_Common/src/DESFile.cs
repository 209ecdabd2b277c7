using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>
    /// 用DES加密、解密整个文件，密钥和向量取自密钥字符串的前8个字节
    /// </summary>
    public class DESFile
    {
        public static void EncryptFile(string inFile, string outFile, string key)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] k = getKey(key);
                transform(inFile, outFile, des.CreateEncryptor(k, k));
            }
        }

        public static void DecryptFile(string inFile, string outFile, string key)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] k = getKey(key);
                transform(inFile, outFile, des.CreateDecryptor(k, k));
            }
        }

        private static byte[] getKey(string key)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(key);
            byte[] k = new byte[8];
            Array.Copy(bytes, k, Math.Min(bytes.Length, k.Length));
            return k;
        }

        private static void transform(string inFile, string outFile, ICryptoTransform transform)
        {
            using (FileStream fin = File.OpenRead(inFile))
            using (FileStream fout = File.Create(outFile))
            using (CryptoStream cs = new CryptoStream(fout, transform, CryptoStreamMode.Write))
            {
                fin.CopyTo(cs);
            }
        }
    }
}
