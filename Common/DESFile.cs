/*
 * Encrypts or decrypts a whole file with DES by streaming the input file through a CryptoStream
 * into a newly created output file. Both public methods share one transform and differ only in
 * whether it builds an encryptor or a decryptor, so decrypting with the same key string reverses
 * encrypting.
 */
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
            transform(inFile, outFile, key, true);
        }

        public static void DecryptFile(string inFile, string outFile, string key)
        {
            transform(inFile, outFile, key, false);
        }

        private static void transform(string inFile, string outFile, string key, bool encrypt)
        {
            // The key string's UTF-8 bytes are cut or zero-padded to 8. "abcdefghij" uses
            // "abcdefgh", and "abc" becomes those three bytes followed by five zero bytes. The
            // same 8 bytes serve as both key and IV.
            byte[] bytes = Encoding.UTF8.GetBytes(key);
            byte[] k = new byte[8];
            Array.Copy(bytes, k, Math.Min(bytes.Length, k.Length));
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (FileStream fin = File.OpenRead(inFile))
            using (FileStream fout = File.Create(outFile))
            using (CryptoStream cs = new CryptoStream(fout, encrypt ? des.CreateEncryptor(k, k) : des.CreateDecryptor(k, k), CryptoStreamMode.Write))
            {
                // The innermost using disposes the CryptoStream first, which writes the final
                // padded block into fout before the file is closed.
                fin.CopyTo(cs);
            }
        }
    }
}
