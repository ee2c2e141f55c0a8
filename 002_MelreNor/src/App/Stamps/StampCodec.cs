/*
 * Stores and reads back a small encrypted date stamp in a text file under the kiosk data folder.
 * BuildStampToken packs the first key byte, a two-byte day count since 1 January 2000 and the last
 * key byte, then encrypts them. TryReadStamp loads the saved text and hands it to TryDecodeStamp
 * with the hardware hash as key and StampIv. Keys are cut or zero-padded to eight bytes on both
 * paths.
 */
using Crypto2;
using KioskStartup;
using Licensing.Crypto;
using Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace App.Stamps
{	
	class StampCodec
	{
		public static byte[] StampIv;
		
		/// <summary>
		/// The folder is created first so the write does not fail on a missing directory; errors
		/// are logged and reported as false.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static bool SaveText(string text){try{Directory.CreateDirectory(KioskApp.DataFolderPath);File.WriteAllText(KioskApp.DataFolderPath+CryptoHelper.DecryptResourceString(2570),text);return true;}catch(Exception ex){FileLogger.LogException(CryptoHelper.DecryptResourceString(2590),ex);return false;}}
		/// <summary>
		/// A missing file and a read error both give an empty string, which TryDecodeStamp rejects
		/// because it parses to no bytes.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static string LoadText(){if(File.Exists(KioskApp.DataFolderPath+CryptoHelper.DecryptResourceString(2570))){try{return File.ReadAllText(KioskApp.DataFolderPath+CryptoHelper.DecryptResourceString(2570));}catch(Exception ex){FileLogger.LogException(CryptoHelper.DecryptResourceString(2618),ex);return "";}}else return "";}
		/// <summary>
		/// Keeps the first two bytes of the Int32 day count, so on a little-endian machine 31 days
		/// gives {31, 0}.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static byte[] EncodeDayOffset(DateTime date,DateTime origin){TimeSpan span=date-origin;var bytes=new byte[2];Array.Copy(BitConverter.GetBytes(span.Days),0,bytes,0,2);return bytes;}
		/// <summary>
		/// Only offsets within the Int16 range come back unchanged.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static DateTime DecodeDayOffset(byte[] offset,DateTime origin){return origin.AddDays(BitConverter.ToInt16(offset,0));}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static byte[] BuildStampToken(byte[] key,DateTime date){Array.Resize(ref key,8);var days=EncodeDayOffset(date,new DateTime(2000,1,1));var plain=new List<byte>();plain.Add(key[0]);plain.AddRange(days);plain.Add(key[key.Length-1]);var token=CipherService.EncryptBytesWithKey(plain.ToArray(),key);return token;}
		/// <summary>
		/// Parts that are not valid hex bytes are skipped, so "1F-zz-A0" gives {0x1F, 0xA0}.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static byte[] ParseHexBytes(string text){byte value=0;var bytes=new List<byte>();foreach(var part in text.Split('-')){if(byte.TryParse(part,NumberStyles.HexNumber,null,out value)){bytes.Add(value);}}return bytes.ToArray();}
		/// <summary>
		/// A null array throws inside the loop and yields 0.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static int SumBytes(byte[] data){var sum=0;try{foreach(var item in data){sum+=item;}}catch{return 0;}return sum;}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static bool TryReadStamp(out DateTime date){string text=LoadText();return TryDecodeStamp(text,HardwareFingerprint.MachineFingerprint.ComputeHardwareHash(),StampIv,out date);}
		/// <summary>
		/// Returns false with a default date unless exactly eight bytes parse, decryption succeeds,
		/// and both key bytes match.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static bool TryDecodeStamp(string text,byte[] key,byte[] iv,out DateTime date){Array.Resize(ref key,8);date=new DateTime();byte value=0;var bytes=new List<byte>();foreach(var part in text.Split('-')){if(byte.TryParse(part,NumberStyles.HexNumber,null,out value)){bytes.Add(value);}}if(bytes.Count==8){try{byte[] plain=CipherService.DecryptBytes(bytes.ToArray(),key,iv);if(plain[0]==key[0]&&plain[3]==key[key.Length-1]){byte[] dayBytes=new byte[] {plain[1],plain[2]};int days=BitConverter.ToInt16(dayBytes,0);date=new DateTime(2000,1,1).AddDays(days);return true;}return false;}catch(CryptographicException){return false;}}else{return false;}}
		static StampCodec(){StampIv=new byte[] {0,0,0,0,0,0,0,0};}
	}
}
