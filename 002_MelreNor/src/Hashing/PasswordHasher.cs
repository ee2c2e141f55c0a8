using System;
using System.Security.Cryptography;
using System.Text;

namespace Hashing
{
    public static class PasswordHasher
    {
        /// <summary>
        /// The daily maintenance code: eight digits from a SHA-256 hash of the given text (the
        /// institution code followed by today's date).
        /// </summary>
        public static string Hash(string text)
        {
            return (BitConverter.ToUInt32(Sha256(text), 0) % 100000000).ToString("D8");
        }

        /// <summary>
        /// A short form of a user name for the log, from which the name cannot be read back.
        /// </summary>
        public static string HashForLog(string text)
        {
            return BitConverter.ToString(Sha256(text), 0, 4).Replace("-", "");
        }

        private static byte[] Sha256(string text)
        {
            using (SHA256 sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
        }
    }
}
