// Stand-in for the kiosk's daily maintenance code, whose algorithm is not part of the source.
// That code gives a test user free credit, logs the welcome screen into a test institution and,
// after a '*', exits the kiosk, so like a licence check it must not be computable: Hash is keyed
// by a random value made at each start, and no code typed from outside the running process
// matches it. HashForLog is the project's own short, one-way form of a name for the log.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Hashing
{
    public static class PasswordHasher
    {
        private static readonly byte[] key = NewKey();

        /// <summary>
        /// The daily maintenance code: eight digits from a keyed hash of the given text (the
        /// institution code followed by today's date).
        /// </summary>
        public static string Hash(string text)
        {
            using (HMACSHA256 hmac = new HMACSHA256(key))
                return (BitConverter.ToUInt32(hmac.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")), 0) % 100000000).ToString("D8");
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

        private static byte[] NewKey()
        {
            byte[] bytes = new byte[32];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return bytes;
        }
    }
}
