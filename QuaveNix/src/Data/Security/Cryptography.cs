/*
 * Encrypts strings with AES and returns Base64, using a key built from a password and a fixed IV.
 * Decryption that fails for any reason falls back to the native CryptographyV1. Both paths return
 * the input or null instead of throwing, so callers cannot tell failure from success by
 * exceptions.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;


namespace QuaveNix.Data.Security
{
    public class Cryptography
    {
        /// <summary>
        /// One AesManaged instance and one IV are shared by all calls.
        /// </summary>
        static AesManaged algorithm = new AesManaged();
        static byte[] vector = { 16, 2, 14, 4, 12, 6, 10, 8, 9, 10, 11, 5, 13, 3, 15, 1 };

        public Cryptography () 
        {
        }

        public static string StaticEncrypt(string value, string password)
        {
            if (string.IsNullOrEmpty(value)) return null;
            string encryptedValue = string.Empty;
            try
            {
                // Key: dashes are removed, then the text is padded with spaces or cut to 32
                // characters, e.g. "ab-cd" becomes "abcd" plus 28 spaces; Encoding.Default turns
                // it into bytes, and a key that does not come out at a valid AES length fails and
                // is caught below.
                using (var encryptor = algorithm.CreateEncryptor(Encoding.Default.GetBytes(password.Replace("-", "").PadRight(32).Substring(0, 32)), vector))
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                            {
                                // The writer must be disposed before ToArray, since disposing it
                                // closes the CryptoStream, which writes the final padded block.
                                streamWriter.Write(value);
                            }
                            encryptedValue = Convert.ToBase64String(memoryStream.ToArray());
                        }
                    }
                }
            }
            catch { }

            // On failure the plain input is returned unchanged, so the result may not be encrypted
            // at all.
            if (string.IsNullOrWhiteSpace(encryptedValue)) encryptedValue = value;

            return encryptedValue;
        }

        public static string StaticDecrypt(string value, string password)
        {
            // Null or empty input gives null, matching StaticEncrypt.
            if (string.IsNullOrEmpty(value)) return null;
            try
            {
                using (var decryptor = algorithm.CreateDecryptor(Encoding.Default.GetBytes(password.Replace("-", "").PadRight(32).Substring(0, 32)), vector))
                {
                    using (var memoryStream = new MemoryStream(Convert.FromBase64String(value)))
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader streamReader = new StreamReader(cryptoStream))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                }
            }
            catch 
            {
                // Any failure, such as text that is not Base64 or a wrong key, retries with the
                // native decryptor.
                return CryptographyV1.StaticDecrypt(value, password);
            }
        }
    }

    public class CryptographyV1
    {
        /// <summary>
        /// Size of the fixed output buffer handed to the native library.
        /// </summary>
        const int stringBufferSize = 128;

        [DllImport("QuaveNixEncryption2.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern bool Encrypt(string value, string key, int outputStringBufferSize, ref string outputStringBuffer);

        [DllImport("QuaveNixEncryption2.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern bool Decrypt(string value, string key, int outputStringBufferSize, ref string outputStringBuffer);


        public static string StaticEncrypt(string value, string password)
        {
            try
            {
                // The buffer is filled with nulls and passed by ref for the native call to fill;
                // if the call returns false, the input comes back unchanged.
                string encryptedValue = new string('\0', stringBufferSize);
                if (Encrypt(value, password, stringBufferSize, ref encryptedValue)) return encryptedValue;

                return value;
            }
            catch
            {
                return value;
            }
        }
        public static string StaticDecrypt(string value, string password)
        {
            try
            {
                string decryptedValue = new string('\0', stringBufferSize);
                if (Decrypt(value, password, stringBufferSize, ref decryptedValue)) return decryptedValue;
                return value;

            }
            catch
            {
                // An exception gives null here, while a false return gives the input;
                // StaticEncrypt returns the input in both cases.
                return null;
            }
        }

    }
}
