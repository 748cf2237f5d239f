using System;
using System.Security.Cryptography;
using System.Text;

namespace Spring.Comms.Utils
{
    /// <summary>
    /// RSA for the session handshake. The server makes a key per session and sends its public half
    /// in SessionResponse as Base64 of RSAParameters: SMO the modulus, SEX the exponent. The client
    /// encrypts its session key string with it (OAEP with SHA-1) and the server decrypts it.
    /// </summary>
    public class AssymHelper
    {
        /// <summary>
        /// Returns the Base64 of the RSA ciphertext of the UTF-8 of plain.
        /// </summary>
        public static string EncryptHashKeyWithAssymWithString(string modulus, string exponent, string plain)
        {
            using (RSA rsa = RSA.Create())
            {
                RSAParameters parameters = new RSAParameters();
                parameters.Modulus = Convert.FromBase64String(modulus);
                parameters.Exponent = Convert.FromBase64String(exponent);
                rsa.ImportParameters(parameters);

                byte[] encrypted = rsa.Encrypt(Encoding.UTF8.GetBytes(plain), RSAEncryptionPadding.OaepSHA1);
                return Convert.ToBase64String(encrypted);
            }
        }

        /// <summary>
        /// The server's side: the string EncryptHashKeyWithAssymWithString was given, read back
        /// with the session's private key.
        /// </summary>
        public static string DecryptHashKeyWithAssymWithString(RSA privateKey, string encrypted)
        {
            byte[] plain = privateKey.Decrypt(Convert.FromBase64String(encrypted), RSAEncryptionPadding.OaepSHA1);
            return Encoding.UTF8.GetString(plain);
        }
    }
}
