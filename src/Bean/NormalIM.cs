/*
 * Parses one received instant message from a ByteBuffer into a value type. ReadBean reads a short
 * header, then gathers text bytes up to a zero byte, putting a two-byte marker in place of each
 * custom-face block. Next it reads optional font attributes. Only at the end does it decode the
 * gathered bytes into Message.
 */
using System;
using System.IO;
using Jallevex.QQ.QQCore.Misc;

namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// Summary description for NormalIM.
	/// </summary>
	public struct NormalIM : Fragmentable, ICloneable, FontDescription
	{
		private bool hasFontAttribute;
		private Fragments fragments;
		private MessageId messageId;
		private IMReplyType replyType;
		private string encoding;
		private RGB rgb;
		private int fontSize;
		private string fontName;
		private bool bold;
		private bool italic;
		private bool underline;
		private string message;

		public bool HasFontAttribute
		{
			get{return hasFontAttribute;}
		}
		
		public Fragments Fragments
		{
			get{return fragments;}
		}
		
		public MessageId MessageId
		{
			get{return messageId;}
		}
		
		public IMReplyType ReplyType
		{
			get{return replyType;}
		}
		
		public string Encoding
		{
			get{return encoding;}
		}

		public RGB Rgb
		{
			get{return rgb;}
		}

		public int FontSize
		{
			get{return fontSize;}
		}

		public string FontName
		{
			get{return fontName;}
		}

		public bool Bold
		{
			get{return bold;}
		}

		public bool Italic
		{
			get{return italic;}
		}

		public bool Underline
		{
			get{return underline;}
		}

		public string Message
		{
			get{return message;}
			set{message = value;}
		}

		public void ReadBean(ByteBuffer buf)
		{
			// A nonzero uint here turns on the font section that follows the text.
			hasFontAttribute = (buf.GetUInt() != 0);
			// C# evaluates arguments left to right, so the first byte read becomes the first
			// constructor argument.
			fragments = new Fragments(buf.Get(), buf.Get());
			// message id
			messageId = new MessageId(buf.GetUShort());
			// reply type
			replyType = (IMReplyType)buf.Get();

			// message
			MemoryStream stream = new MemoryStream();
			FaceTag tag;
			while(buf.HasRemaining)
			{
				tag = (FaceTag)buf.Get();
				if((byte)tag == 0)
				{
					break;
				}
				else if(tag == FaceTag.CustomFaceTag)
				{
					// Each custom face becomes the bytes 0x15 0x30 in the text, and its data is
					// skipped.
					stream.WriteByte(0x15);
					stream.WriteByte(0x30);
					tag = (FaceTag)buf.Get();
					if(tag == FaceTag.CustomFaceExist)
					{
						buf.Get();
					}
					else if(tag == FaceTag.CustomFaceNew)
					{
						// Skips 37 bytes, then a length byte minus 65 gives the bytes still to
						// skip. A byte of 69 skips 4, and one below 65 ends the loop. The font
						// section is then read from wherever the offset stands.
						buf.Offset += 37;
						int length = (buf.Get() & 0xFF) - 65;
						if(length < 0)
						{
							break;
						}
						buf.Offset += length;
					}
				}
				else
				{
					stream.WriteByte((byte)tag);
				}
			}
			byte[] bytes = stream.ToArray();
			if(hasFontAttribute)
			{
				if(buf.HasRemaining)
				{
					byte b = buf.Get();
					// Example: 0xAC gives font size 12 with bold and underline set and italic
					// clear.
					fontSize = b & 0x1F;
					bold = ((b & 0x20) != 0);
					italic = ((b & 0x40) != 0);
					underline = ((b & 0x80) != 0);
					rgb = new RGB(buf.Get(), buf.Get(), buf.Get());
					buf.Get();
					encoding = Util.GetEncodingString(buf.GetIMEncoding());
					fontName = Util.GetString(buf,buf.Size-1);
				}
				else
				{
					// With no bytes left, the flag is cleared and the font fields keep their
					// default values.
					hasFontAttribute = false;
				}
			}
			message = Util.GetString(bytes);
		}

		public override string ToString()
		{
			return String.Format("NormalIM:{0}", message);
		}

		#region ICloneable Members
		public object Clone()
		{
			// Returns a boxed shallow copy of the struct.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
