/*
 * Reads a file name and size from a buffer, splitting the copied bytes at a separator index.
 */
using System;
using System.Text;
namespace Jallevex.QQ.QQCore.Bean
{
	public struct FileInfo
	{
		private string fileName;
		private uint fileSize;
		public string FileName
		{
			get
			{
				return this.fileName;
			}
		}
		public uint FileSize
		{
			get
			{
				return this.fileSize;
			}
		}
		public void ReadBean(ByteBuffer buf)
		{
			buf.GetUShort();
			byte[] data = new byte[buf.Size];
			buf.Get(data);
			int separator = Util.IndexOf(data, 0, 31);
			this.fileName = Util.GetString(data, 0, separator, "GB18030");
			// Size text omits the final five bytes: length 20, separator 8 gives bytes 9 to 14.
			string sizeText = Encoding.Default.GetString(data, separator + 1, data.Length - 6 - separator);
			this.fileSize = Util.GetUInt(sizeText, 0u);
		}
	}
}
