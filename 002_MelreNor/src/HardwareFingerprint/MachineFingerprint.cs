/*
 * Builds a machine identifier from the address of the first active network interface and two
 * values read through WMI queries, then MD5-hashes the combined string. ComputeHardwareKey uses
 * all three sources and turns the start of the hash text into four four-character groups.
 * ComputeHardwareHash uses only the two WMI values and returns the raw 16-byte digest. Query text,
 * property names and formatting strings all come from CryptoHelper.DecryptResourceString by
 * number, so every method here depends on that helper.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Management;



namespace HardwareFingerprint
{
    internal class MachineFingerprint
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MachineFingerprint()
        {
            // Only creating an instance runs the startup guard; the static methods below are
            // called without an instance, so they don't trigger it.
            Startup.StartupGuard.Initialize();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String GetMacAddress()
        {
            String macAddress = String.Empty;

            // Only the first interface reported as Up is used, so the result follows enumeration
            // order; with none up, the method returns an empty string.
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up)
                {
                    macAddress += networkInterface.GetPhysicalAddress().ToString();
                    break;
                }
            }

            return macAddress;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String GetWmiPropertyValueA()
        {
            ManagementObjectCollection mbs = null;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(Licensing.Crypto.CryptoHelper.DecryptResourceString(206));
            mbs = searcher.Get();

            String driveLetter = "";

            // When the query returns several objects, the last one's value wins; with none, the
            // empty string is returned. ToString throws if the property value is null.
            foreach (ManagementObject mo in mbs)
            {
                driveLetter = mo[Licensing.Crypto.CryptoHelper.DecryptResourceString(268)].ToString();
            }
            return driveLetter;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String GetWmiPropertyValueB()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(Licensing.Crypto.CryptoHelper.DecryptResourceString(294));

            ManagementObjectCollection mbsList = searcher.Get();

            String id = "";
            foreach (ManagementObject mo in mbsList)
            {
                // Unlike ToString in the other query, this cast lets a null through, and a null
                // adds nothing when the callers concatenate it.
                id = (String)mo[Licensing.Crypto.CryptoHelper.DecryptResourceString(356)];
            }
            return id;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String ComputeHardwareKey()
        {
            // The order of the three parts matters: changing it changes the hash and therefore the
            // key.
            String phrase = GetMacAddress() + GetWmiPropertyValueB() + GetWmiPropertyValueA();
            String encrypted = HashToHexString(phrase);
            String result = "";
            // Takes the first 16 characters of the hash text as four slices of four and appends
            // the separator after each slice. The final character is then dropped, which removes
            // the trailing separator when that separator is one character long.
            for (int i = 0; i < 4; i++)
            {
                result += encrypted.Substring(i * 4, 4) + Licensing.Crypto.CryptoHelper.DecryptResourceString(384);
            }
            return result.Substring(0, result.Length - 1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] ComputeHardwareHash()
        {
            // The MAC address is left out, so this value doesn't change when network interfaces
            // change.
            String key = GetWmiPropertyValueB() + GetWmiPropertyValueA();
            return ComputeHash(key);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] ComputeHash(String input)
        {
            HashAlgorithm hashAlgorithm = MD5.Create();
            // Hashes the UTF-8 bytes, which always gives a 16-byte MD5 digest, even for an empty
            // string.
            return hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(input));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String HashToHexString(String input)
        {
            StringBuilder builder = new StringBuilder();
            // Each digest byte is formatted with the decrypted format string and appended in
            // order.
            foreach (var t in ComputeHash(input)) builder.Append(t.ToString(Licensing.Crypto.CryptoHelper.DecryptResourceString(390)));
            return builder.ToString();
        }
    }
}
