using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Text and digest helpers; the protocol's text is GB18030.
	/// </summary>
	public sealed class Util
	{
		private const string DEFAULT_ENCODING = "GB18030";

		private static readonly Encoding encoding = Encoding.GetEncoding(DEFAULT_ENCODING);

		private Util()
		{
		}

		public static byte[] GetBytes(string text)
		{
			return encoding.GetBytes(text);
		}

		public static string GetString(byte[] bytes)
		{
			return encoding.GetString(bytes);
		}

		public static string GetString(byte[] bytes, int offset, int length, string encodingName)
		{
			return Encoding.GetEncoding(encodingName).GetString(bytes, offset, length);
		}

		/// <summary>
		/// Reads the next length bytes as text.
		/// </summary>
		public static string GetString(ByteBuffer buf, int length)
		{
			byte[] bytes = new byte[length];
			buf.Get(bytes);
			return GetString(bytes);
		}

		/// <summary>
		/// Reads up to the delimiter, which is consumed but not part of the text, or to the end.
		/// </summary>
		public static string GetString(ByteBuffer buf, byte delimiter)
		{
			return GetString(buf, delimiter, int.MaxValue);
		}

		/// <summary>
		/// As GetString(buf, delimiter), reading at most maxLength bytes, the delimiter included.
		/// </summary>
		public static string GetString(ByteBuffer buf, byte delimiter, int maxLength)
		{
			MemoryStream stream = new MemoryStream();
			for (int i = 0; i < maxLength && buf.HasRemaining; i++)
			{
				byte b = buf.Get();
				if (b == delimiter)
					break;
				stream.WriteByte(b);
			}
			return GetString(stream.ToArray());
		}

		public static uint GetUInt(string text, uint defaultValue)
		{
			uint value;
			return uint.TryParse(text, out value) ? value : defaultValue;
		}

		/// <summary>
		/// The index of the first value at or after from, or -1.
		/// </summary>
		public static int IndexOf(byte[] bytes, int from, byte value)
		{
			return Array.IndexOf(bytes, value, from);
		}

		public static string GetEncodingString(IMEncoding imEncoding)
		{
			switch (imEncoding)
			{
				case IMEncoding.zh_TW:
					return "Big5";
				case IMEncoding.en_US:
					return "ISO-8859-1";
				default:
					return DEFAULT_ENCODING;
			}
		}

		public static byte[] DoMD5(byte[] data)
		{
			using (MD5 md5 = MD5.Create())
				return md5.ComputeHash(data);
		}
	}
}
