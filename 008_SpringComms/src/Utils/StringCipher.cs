using System;
using System.Security.Cryptography;
using System.Text;

namespace Spring.Comms.Utils
{
    /// <summary>
    /// The protocol's symmetric cipher, used alike by the client and the server: AES (Rijndael with
    /// a 128-bit block; a 256-bit block is not supported here) in CBC mode with PKCS7 padding,
    /// under a 256-bit key made from a key string. Each message is its 16-byte IV followed by the
    /// ciphertext.
    /// </summary>
    public class StringCipher
    {
        /// <summary>
        /// keyBytes becomes the SHA-256 of the UTF-8 key string. The returned cipher is shared by
        /// concurrent requests, so Encrypt and Decrypt never change it.
        /// </summary>
        public static RijndaelManaged GetRijndaelManaged(string hashKey, ref byte[] keyBytes)
        {
            keyBytes = SHA256.HashData(Encoding.UTF8.GetBytes(hashKey));

            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.BlockSize = 128;
            rijndael.KeySize = 256;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            rijndael.Key = keyBytes;
            return rijndael;
        }

        /// <summary>
        /// Returns a fresh random IV followed by the ciphertext of data.
        /// </summary>
        public static byte[] Encrypt(byte[] data, RijndaelManaged rijndael, ref byte[] keyBytes)
        {
            byte[] iv = RandomNumberGenerator.GetBytes(16);
            using (ICryptoTransform encryptor = rijndael.CreateEncryptor(keyBytes, iv))
            {
                byte[] cipherText = encryptor.TransformFinalBlock(data, 0, data.Length);
                byte[] result = new byte[iv.Length + cipherText.Length];
                Buffer.BlockCopy(iv, 0, result, 0, iv.Length);
                Buffer.BlockCopy(cipherText, 0, result, iv.Length, cipherText.Length);
                return result;
            }
        }

        /// <summary>
        /// Reverses Encrypt. Bytes made under another key almost always throw a
        /// CryptographicException (bad padding); otherwise they come out as garbage.
        /// </summary>
        public static byte[] Decrypt(byte[] data, RijndaelManaged rijndael, ref byte[] keyBytes)
        {
            byte[] iv = new byte[16];
            Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
            using (ICryptoTransform decryptor = rijndael.CreateDecryptor(keyBytes, iv))
            {
                return decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
            }
        }
    }
}
