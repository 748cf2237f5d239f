using System;

namespace GalvoVio.Utils
{
    /// <summary>
    /// The decoder and key of encrypted assets are not part of this source, so Decrypt always
    /// throws and EncryptedCSVFileReader's encrypted path answers false.
    /// </summary>
    public class StringCipher
    {
        public static string Decrypt(string cipherText, string passPhrase)
        {
            throw new NotSupportedException("Encrypted assets cannot be read in this build");
        }
    }

    public class PassPhrases
    {
        public static string UserPrivateKey = "";
    }
}
