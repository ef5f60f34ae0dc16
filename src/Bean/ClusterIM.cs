namespace Jallevex.QQ.QQCore.Bean
{
	using System;
	using Jallevex.QQ.QQCore.Misc;

	/// <summary>
	/// A cluster message: type byte, parent cluster id uint, cluster id uint, sender uint, total
	/// fragments byte, fragment sequence byte, message id ushort, length L ushort, then L bytes:
	/// message, 0x20, 0x00, font flag (size &amp; 0x1F, bold 0x20, italic 0x40, underline 0x80), R, G,
	/// B, encoding ushort, font name, 0x02, trailer T = font name length + 9. So the message is the
	/// first L - T - 1 bytes and the font name T - 9 bytes.
	/// </summary>
	public struct ClusterIM : Fragmentable, ICloneable, FontDescription
	{
		private ClusterType type;
		private ClusterId parentClusterId;
		private ClusterId clusterId;
		private uint sender;
		private Fragments fragments;
		private MessageId messageId;
		private string message;
		private string fontName;
		private int fontSize;
		private bool bold;
		private bool italic;
		private bool underline;
		private RGB rgb;
		private string encoding;

		public ClusterType Type => this.type;

		public ClusterId ParentClusterId => this.parentClusterId;

		public ClusterId ClusterId => this.clusterId;

		public uint Sender => this.sender;

		public Fragments Fragments => this.fragments;

		public MessageId MessageId => this.messageId;

		public string Message
		{
			get => this.message;
			set => this.message = value;
		}

		public string FontName => this.fontName;

		public int FontSize => this.fontSize;

		public bool Bold => this.bold;

		public bool Italic => this.italic;

		public bool Underline => this.underline;

		public RGB Rgb => this.rgb;

		public string Encoding => this.encoding;

		public void ReadBean(ByteBuffer buf)
		{
			this.type = (ClusterType) buf.Get();
			this.parentClusterId = buf.GetUInt();
			this.clusterId = buf.GetUInt();
			this.sender = buf.GetUInt();
			this.fragments = new Fragments(buf.Get(), buf.Get());
			this.messageId = new MessageId(buf.GetUShort());
			int length = buf.GetUShort();
			int trailer = buf.Get(buf.Offset + length - 1);
			this.message = Util.GetString(buf, length - trailer - 1);
			buf.Offset += 2;
			byte flag = buf.Get();
			this.fontSize = flag & 0x1F;
			this.bold = (flag & 0x20) != 0;
			this.italic = (flag & 0x40) != 0;
			this.underline = (flag & 0x80) != 0;
			this.rgb = new RGB(buf.Get(), buf.Get(), buf.Get());
			this.encoding = Util.GetEncodingString(buf.GetIMEncoding());
			this.fontName = Util.GetString(buf, trailer - 9);
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
