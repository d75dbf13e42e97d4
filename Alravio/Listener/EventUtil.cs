using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Data;
using Alravio.Util;

namespace Alravio.Listener
{
	/// <summary>
	///  The EventUtil class encapsulates a set of static functions that
	///  were commonly used across events. 
	///  Contents inside this class may change in the future.  Dependence on 
	///  contents of this class should exist only at compile time.
	/// </summary>
	[Serializable]
    internal sealed class EventUtil
	{

		
		
		/// <summary>
		/// Converts an object of type SYSTEMTIME from a byte array
		/// </summary>
		/// <param name="array">Byte array to convert</param>
		/// <returns></returns>
		internal static EventUtil.SYSTEMTIME ByteToDateTime(byte[] array)
		{
			EventUtil.SYSTEMTIME systemtime = new SYSTEMTIME();
			// The buffer is sized to the struct, which is eight 16-bit fields or 16 bytes. All of
			// the array is copied into it, so the array must be no longer than 16 bytes.
			int size = Marshal.SizeOf(systemtime);
			IntPtr ptr = Marshal.AllocCoTaskMem(size);
			try
			{
				Marshal.Copy(array, 0, ptr, array.Length);
				systemtime = (EventUtil.SYSTEMTIME)Marshal.PtrToStructure(ptr, typeof(EventUtil.SYSTEMTIME));
			}
			finally
			{
				// The unmanaged buffer is freed even if the copy or the marshal throws.
				Marshal.FreeCoTaskMem(ptr);
			}
			
			return systemtime;
		}

		/// <summary>
		/// Converts a byte to a UTF8 encoded String
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		internal static string GetDecodedStringFromByte(byte[] bytes)
		{
			// A null array throws here when bytes.Length is read.
			return GetDecodedStringFromByte(bytes,0, bytes.Length);
		}

		/// <summary>
		/// Converts a byte to a UTF8 encoded String
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		internal static string GetDecodedStringFromByte(byte[] bytes,int start, int count)
		{
			UTF8Encoding utf = new UTF8Encoding();
			// A new UTF8Encoding has no BOM and replaces invalid bytes with U+FFFD instead of
			// throwing.
			return utf.GetString(bytes, start, count);
		}

		/// <summary>
		/// Converts a byte to a Unicode encoded string
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		internal static string GetDecodedUStringFromByte(byte[] bytes)
		{
			return GetDecodedUStringFromByte(bytes,0,bytes.Length);
		}

		/// <summary>
		/// Converts a byte to a Unicode encoded string
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		internal static string GetDecodedUStringFromByte(byte[] bytes,int start, int count)
		{
			UnicodeEncoding unicode = new UnicodeEncoding();
			// UnicodeEncoding is UTF-16 little-endian, two bytes per char. An odd trailing byte
			// decodes to a replacement character.
			return unicode.GetString(bytes,start,count);
		}

		/// <summary>
		/// Gets an array of Unicode bytes from a string
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		internal static byte[] GetEncodedUBytesFromString(string s)
		{
			UnicodeEncoding unicode = new UnicodeEncoding();
			// Produces UTF-16LE bytes, two per char. For example, "ab" becomes 4 bytes.
			return unicode.GetBytes(s);
		}

		/// <summary>
		/// Converts a password to a hexadecimal password for 
		/// use in the configuration files
		/// </summary>
		/// <param name="s"></param>
		/// <param name="encrypt"></param>
		/// <returns></returns>
		public static string GetHexForStorage(string s, bool encrypt)
		{
			
			byte[]  bytes=null;
			if (encrypt)
			{
				// Key and vector are read and written under the same names.
				byte[] vector = (byte[])Registry.GetFromRegistry("ConfigVector");
				byte[] key = (byte[])Registry.GetFromRegistry("ConfigKey");

				// Only a missing key triggers generation. The vector read above is then replaced
				// by the new one.
				if (key == null)
				{
					PKI.GetKeyIV(out key,out vector);
					//Store within registry
					Registry.StoreInRegistry("ConfigKey",key);
					Registry.StoreInRegistry("ConfigVector",vector);
				}

				// The cipher key is the stored key combined with the vector through
				// CByteConverter.ByteXOR, and decrypting must derive it the same way.
				byte[] xorKey = CByteConverter.ByteXOR(key, vector);
				bytes = Alravio.Util.Encryption.PWEncryptionStorage.Encrypt(s, xorKey, vector);

			}
			else
				bytes = GetEncodedUBytesFromString(s);

			// Output is hex, whether or not it was encrypted. Without encryption it is the
			// UTF-16LE bytes of the text, so "ab" gives four bytes.
			return Alravio.Util.Encryption.PWEncryptionStorage.Bytes2Hex(bytes);
		}

		/// <summary>
		/// Converts a string password to a hexadecimal password for
		/// use within configuration files
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		internal static string GetHexForStorage(string s)
		{
			return GetHexForStorage(s,false);
		}

		/// <summary>
		/// Converts a hexadecimal password to a string
		/// </summary>
		/// <param name="s"></param>
		/// <param name="decrypt"></param>
		/// <returns></returns>
		internal static string GetStringFromStorage(string s, bool decrypt)
		{
			// Null or empty input returns an empty string before any decoding.
			if (s == null || s == "") return "";
			

			byte[] bytes =null;

			if (decrypt)
			{
				bytes = Alravio.Util.Encryption.PWEncryptionStorage.Hex2Bytes(s);
				// Nothing is generated on this path, so it reads the key and vector that an
				// earlier encrypting call stored.
				byte[] vector = (byte[])Registry.GetFromRegistry("ConfigVector");
				byte[] key = (byte[])Registry.GetFromRegistry("ConfigKey");
				byte[] xorKey = CByteConverter.ByteXOR(key, vector);
				byte[] decrypted = Alravio.Util.Encryption.PWEncryptionStorage.Decrypt(bytes, xorKey, vector);
				// The decrypted bytes are read as UTF-16LE, the same encoding the stored path
				// uses.
				return System.Text.Encoding.Unicode.GetString(decrypted);
			}
			else
			{
				bytes = Alravio.Util.Encryption.PWEncryptionStorage.Hex2Bytes(s);
				return GetDecodedUStringFromByte(bytes);
			}

		}

		/// <summary>
		/// Converts a hexadecimal password to a string
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		internal static string GetStringFromStorage(string s)
		{
			return GetStringFromStorage(s, false);
	
		}


		/// <summary>
		/// Represents an object of type SYSTEMTIME
		/// </summary>
		public struct SYSTEMTIME
		{
			/// <summary>
			/// Each field is marshalled as two bytes in declaration order, matching the 16-byte
			/// SYSTEMTIME layout that ByteToDateTime copies into.
			/// </summary>
			[MarshalAs(UnmanagedType.U2)] public short Year;[MarshalAs(UnmanagedType.U2)] public short Month;[MarshalAs(UnmanagedType.U2)] public short DayOfWeek;[MarshalAs(UnmanagedType.U2)] public short Day;[MarshalAs(UnmanagedType.U2)] public short Hour;[MarshalAs(UnmanagedType.U2)] public short Minute;[MarshalAs(UnmanagedType.U2)] public short Second;[MarshalAs(UnmanagedType.U2)] public short Milliseconds;
		}
	}
}
