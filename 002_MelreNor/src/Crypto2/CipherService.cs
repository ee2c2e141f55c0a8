/*
 * Encrypts and decrypts strings and byte arrays with two schemes. The DES methods use a fixed
 * 8-byte IV and an 8-byte key taken from a built-in string, a caller string or raw caller bytes;
 * EncryptString pairs with DecryptString, and DecryptBytes with a null IV reverses
 * EncryptBytesWithKey given the same key. The AES methods derive key and IV from a password and a
 * fresh random 15-byte salt through PBKDF2, and put the base64 salt in front of the base64
 * ciphertext so DecryptStringAes can split it back out. No state is shared between calls; each
 * method builds its own provider and streams.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Crypto2
{
    class CipherService
    {
        /// <summary>
        /// Runs UTF-8 text through DES, in the provider's default CBC mode with PKCS7 padding, and
        /// returns base64. Padding rounds up to the next 8-byte block, so 5 input bytes give 8
        /// cipher bytes (12 base64 characters) and exactly 8 input bytes give 16 (24 characters).
        /// </summary>
        public static string EncryptString(string plainText)
        {
            MemoryStream memoryStream = null;
            try
            {
                byte[] bytes = new byte[0];
                // The same IV appears in every DES method here and as the fallback in
                // DecryptBytes; changing it in one place stops the others from decrypting data it
                // produced.
                byte[] rgbIV = new byte[8]
                {
                12,
                21,
                43,
                17,
                57,
                35,
                67,
                27
                };
                string pwdCrypted = "Zya1rga1rRem";
                // A DES key is 8 bytes, so the first 8 characters are used.
                bytes = Encoding.UTF8.GetBytes(pwdCrypted.Substring(0, 8));
                byte[] bytes2 = Encoding.UTF8.GetBytes(plainText);
                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                memoryStream = new MemoryStream();
                ICryptoTransform transform = dESCryptoServiceProvider.CreateEncryptor(bytes, rgbIV);
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                cryptoStream.Write(bytes2, 0, bytes2.Length);
                // FlushFinalBlock pads and writes the last block; without it the tail of the
                // ciphertext would be missing from memoryStream.
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                // Any failure is passed on to the caller, for example the exception
                // Encoding.UTF8.GetBytes raises for a null plainText.
                throw ex;
            }
            return Convert.ToBase64String(memoryStream.ToArray());
        }

        /// <summary>
        /// Same DES scheme as EncryptString, but with raw bytes in and out and the key taken from
        /// the caller's string. The string needs at least 8 characters or Substring throws, and
        /// those 8 characters must encode to exactly 8 UTF-8 bytes, which means ASCII, or the
        /// provider rejects the key length.
        /// </summary>
        public static byte[] EncryptBytes(byte[] data, string key)
        {
            MemoryStream memoryStream = null;
            try
            {
                byte[] bytes = new byte[0];
                byte[] rgbIV = new byte[8]
                {
                12,
                21,
                43,
                17,
                57,
                35,
                67,
                27
                };
                string pwdCrypted = key;
                bytes = Encoding.UTF8.GetBytes(pwdCrypted.Substring(0, 8));
                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                memoryStream = new MemoryStream();
                ICryptoTransform transform = dESCryptoServiceProvider.CreateEncryptor(bytes, rgbIV);
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Takes the DES key as bytes directly, so key must be 8 bytes long; the result is raw
        /// ciphertext with no base64 step.
        /// </summary>
        public static byte[] EncryptBytesWithKey(byte[] data, byte[] key)
        {
            MemoryStream memoryStream = null;
            try
            {
                byte[] rgbIV = new byte[8]
                {
                12,
                21,
                43,
                17,
                57,
                35,
                67,
                27
                };
                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                memoryStream = new MemoryStream();
                ICryptoTransform transform = dESCryptoServiceProvider.CreateEncryptor(key, rgbIV);
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Reverses EncryptString with the same key and IV: it base64-decodes the input, then
        /// writes the ciphertext through a decrypting CryptoStream, which leaves the plaintext in
        /// memoryStream.
        /// </summary>
        public static string DecryptString(string cipherText)
        {
            MemoryStream memoryStream = null;
            try
            {
                byte[] bytes = new byte[0];
                byte[] rgbIV = new byte[8]
                {
                12,
                21,
                43,
                17,
                57,
                35,
                67,
                27
                };
                string pwdCrypted = "Zya1rga1rRem";
                bytes = Encoding.UTF8.GetBytes(pwdCrypted.Substring(0, 8));
                byte[] array = new byte[cipherText.Length];
                // Throws FormatException when cipherText is not valid base64; the catch passes it
                // on.
                array = Convert.FromBase64String(cipherText);
                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                memoryStream = new MemoryStream();
                ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor(bytes, rgbIV);
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                cryptoStream.Write(array, 0, array.Length);
                // FlushFinalBlock checks and strips the PKCS7 padding, so a wrong key or damaged
                // input usually fails here with a CryptographicException instead of returning
                // text.
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Encoding.UTF8.GetString(memoryStream.ToArray());
        }

        /// <summary>
        /// DES decryption of raw bytes with a caller key, which must be 8 bytes, and an optional
        /// IV.
        /// </summary>
        public static byte[] DecryptBytes(byte[] data, byte[] key, byte[] iv)
        {
            MemoryStream memoryStream = null;
            try
            {
                // A null iv falls back to the fixed IV the encrypt methods use.
                if (iv == null)
                    iv = new byte[8]
                    {
                    12,
                    21,
                    43,
                    17,
                    57,
                    35,
                    67,
                    27
                    };
                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                memoryStream = new MemoryStream();
                ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor(key, iv);
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Encrypts raw bytes with AES-256 under a password. The output is the base64 of the
        /// 15-byte salt, 20 characters with no '=' because 15 is a multiple of 3, followed by the
        /// base64 of the ciphertext. DecryptStringAes splits on that layout and decodes the result
        /// as UTF-16, so it recovers text only when data held UTF-16 bytes.
        /// </summary>
        public static string EncryptAesBytes(byte[] data, string password)
        {
            string result = "";
            string value = password;
            RandomNumberGenerator random = RandomNumberGenerator.Create();

            using (Aes aes = Aes.Create())
            {
                byte[] array = new byte[15];
                random.GetBytes(array);
                // PBKDF2 with the library's default iteration count and hash. Key and IV are read
                // from one derived byte stream, so the 32 key bytes must be taken before the 16 IV
                // bytes here and in DecryptStringAes alike.
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(value, array);
                aes.Key = rfc2898DeriveBytes.GetBytes(32);
                aes.IV = rfc2898DeriveBytes.GetBytes(16);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(data, 0, data.Length);
                        // Closing the CryptoStream writes the final padded block before
                        // memoryStream is read.
                        cryptoStream.Close();
                    }
                    result = Convert.ToBase64String(array) + Convert.ToBase64String(memoryStream.ToArray());
                }
            }
            return result;
        }

        /// <summary>
        /// Same as EncryptAesBytes, except plainText is first encoded as UTF-16 (Encoding.Unicode),
        /// which matches the decoding in DecryptStringAes.
        /// </summary>
        public static string EncryptStringAes(string plainText, string password)
        {
            string result = password;
            RandomNumberGenerator random = RandomNumberGenerator.Create();
            byte[] bytes = Encoding.Unicode.GetBytes(plainText);

            using (Aes aes = Aes.Create())
            {
                byte[] array = new byte[15];
                random.GetBytes(array);
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(result, array);
                aes.Key = rfc2898DeriveBytes.GetBytes(32);
                aes.IV = rfc2898DeriveBytes.GetBytes(16);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(bytes, 0, bytes.Length);
                        cryptoStream.Close();
                    }
                    plainText = Convert.ToBase64String(array) + Convert.ToBase64String(memoryStream.ToArray());
                }
            }
            return plainText;
        }

        /// <summary>
        /// Splits the input at character 20: the first 20 base64 characters are the 15-byte salt
        /// written by the encrypt methods, and the rest is the ciphertext. An input shorter than 20
        /// characters makes Substring throw.
        /// </summary>
        public static string DecryptStringAes(string cipherText, string password)
        {
            byte[] array = Convert.FromBase64String(cipherText.Substring(0, 20));
            // Turns spaces back into '+', so ciphertext whose '+' characters were changed to
            // spaces on the way still decodes.
            cipherText = cipherText.Substring(20).Replace(" ", "+");
            byte[] array2 = Convert.FromBase64String(cipherText);

            using (Aes aes = Aes.Create())
            {
                // Repeats the encrypt side's derivation with the recovered salt; the same password
                // and salt yield the same key and IV.
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(password, array);
                aes.Key = rfc2898DeriveBytes.GetBytes(32);
                aes.IV = rfc2898DeriveBytes.GetBytes(16);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(array2, 0, array2.Length);
                        // Close finishes decryption and removes the padding; a wrong password
                        // typically throws CryptographicException here.
                        cryptoStream.Close();
                    }
                    cipherText = Encoding.Unicode.GetString(memoryStream.ToArray());
                }
            }
            return cipherText;
        }
    }
}
