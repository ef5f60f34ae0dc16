namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;
	using Jallevex.QQ.QQCore.Misc;

	/// <summary>
	/// Send IM. Body: Receiver uint, sub-type ushort (IMSubType.Normal), then what NormalIM.ReadBean
	/// reads: font flag uint 1 (a font block follows), TotalFragments byte, FragmentSequence byte,
	/// MessageId ushort, ReplyType byte, message bytes, 0x00, then the font block: flag byte (the
	/// low five bits of FontSize, bold 0x20, italic 0x40, underline 0x80), R, G, B, 0x00, Encoding
	/// ushort, font name bytes, and a closing byte (font name bytes + 9).
	/// </summary>
	public sealed class SendIMPacket : BasicOutPacket
	{
		private uint receiver;
		private Fragments fragments;
		private MessageId messageId;
		private IMReplyType replyType;
		private string message;
		private string fontName;
		private byte fontSize;
		private bool bold;
		private bool italic;
		private bool underline;
		private RGB rgb;
		private IMEncoding encoding;

		public override string PacketName
		{
			get { return "Send IM Packet"; }
		}

		public uint Receiver
		{
			get { return this.receiver; }
			set { this.receiver = value; }
		}

		public Fragments Fragments
		{
			get { return this.fragments; }
			set { this.fragments = value; }
		}

		public MessageId MessageId
		{
			get { return this.messageId; }
			set { this.messageId = value; }
		}

		public IMReplyType ReplyType
		{
			get { return this.replyType; }
			set { this.replyType = value; }
		}

		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}

		public string FontName
		{
			get { return this.fontName; }
			set { this.fontName = value; }
		}

		public byte FontSize
		{
			get { return this.fontSize; }
			set { this.fontSize = value; }
		}

		public bool Bold
		{
			get { return this.bold; }
			set { this.bold = value; }
		}

		public bool Italic
		{
			get { return this.italic; }
			set { this.italic = value; }
		}

		public bool Underline
		{
			get { return this.underline; }
			set { this.underline = value; }
		}

		public RGB Rgb
		{
			get { return this.rgb; }
			set { this.rgb = value; }
		}

		public IMEncoding Encoding
		{
			get { return this.encoding; }
			set { this.encoding = value; }
		}

		public SendIMPacket(QQUser user) : base(Command.SendIM, true, user)
		{
			this.fragments = Fragments.Empty;
			this.replyType = IMReplyType.Normal;
			this.message = string.Empty;
			this.fontName = "宋体";
			this.fontSize = 9;
			this.rgb = RGB.Black;
			this.encoding = IMEncoding.zh_CN;
		}

		public SendIMPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.PutUInt(this.receiver);
			buf.PutUShort((ushort)IMSubType.Normal);
			buf.PutUInt(1);
			buf.Put(this.fragments.TotalFragments);
			buf.Put(this.fragments.FragmentSequence);
			buf.PutUShort(this.messageId.Id);
			buf.Put((byte)this.replyType);
			buf.Put(Util.GetBytes(this.message));
			buf.Put(0x00);
			buf.Put((byte)(this.fontSize & 0x1F | (this.bold ? 0x20 : 0) | (this.italic ? 0x40 : 0) | (this.underline ? 0x80 : 0)));
			buf.Put(this.rgb.R);
			buf.Put(this.rgb.G);
			buf.Put(this.rgb.B);
			buf.Put(0x00);
			buf.PutUShort((ushort)this.encoding);
			byte[] font = Util.GetBytes(this.fontName);
			buf.Put(font);
			buf.Put((byte)(font.Length + 9));
		}
	}
}
