/*
 * Builds a cluster message packet: the text, then a font block with style flags, colour, encoding
 * and font name. Style setters keep the bool fields and the packed fontFlag byte in step. PutBody
 * writes a placeholder length and patches it once the text and font data sizes are known.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
    using System;
    using System.IO;
    using System.Text;
    using Jallevex.QQ.QQCore.Bean;
    using Jallevex.QQ.QQCore.Misc;

    /// <summary>
    /// 群向好友发送消息 Cluster Send IM Packet
    /// </summary>
    public class ClusterSendIMPacket : ClusterCommandPacket
    {
        protected internal RGB rgb;
        protected internal string fontName;
        protected internal bool bold;
        protected internal bool italic;
        protected internal bool underline;
        protected internal byte fontSize;
        /// <summary>
        /// Packed style byte: the low five bits hold the font size, 0x20 is bold and 0x40 italic,
        /// and the underline setter clears 0x80 before adding UNDERLINE.
        /// </summary>
        protected internal byte fontFlag;
        protected internal IMEncoding encoding;
        protected internal string message;

        public override string PacketName => "Cluster Send IM Packet";

        public virtual bool Bold
        {
            get => this.bold;
            set
            {
                this.bold = value;

                // Clears bit 0x20, then sets it again only for true, leaving size and the other
                // styles unchanged.
                this.fontFlag = (byte) (this.fontFlag & 0xdf);
                this.fontFlag = (byte) (this.fontFlag | (value ? 0x20 : 0));
            }
        }

        public virtual IMEncoding Encoding
        {
            get => this.encoding;
            set => this.encoding = value;
        }

        public virtual string FontName
        {
            get => this.fontName;
            set => this.fontName = value;
        }

        public virtual bool Italic
        {
            get => this.italic;
            set
            {
                this.italic = value;

                this.fontFlag = (byte) (this.fontFlag & 0xbf);
                this.fontFlag = (byte) (this.fontFlag | (value ? 0x40 : 0));
            }
        }

        public virtual bool Underline
        {
            get => this.underline;
            set
            {
                this.underline = value;

                this.fontFlag = (byte) (this.fontFlag & 0x7f);
                this.fontFlag = (byte) (this.fontFlag | (value ? ClusterCommandPacket.UNDERLINE : 0));
            }
        }

        public virtual string Message
        {
            get => this.message;
            set => this.message = value;
        }

        public virtual byte FontSize
        {
            get => this.fontSize;
            set
            {
                this.fontSize = value;
                // Only the low five bits reach fontFlag, while fontSize keeps the full value;
                // setting 40 (0x28) stores 40 but puts 8 in the flag.
                value = (byte) (value & 0x1f);

                this.fontFlag = (byte) (this.fontFlag & 0xe0);
                this.fontFlag = (byte) (this.fontFlag | value);
            }
        }

        public RGB Rgb
        {
            get => this.rgb;
            set => this.rgb = value;
        }

        public ClusterSendIMPacket(QQUser user)
            : this(user, ClusterCommand.SendIM)
        {
        }

        public ClusterSendIMPacket(QQUser user, ClusterCommand subCommand)
            : base(user, subCommand)
        {
            this.encoding = IMEncoding.zh_CN;
            this.fontName = "宋体";
            this.rgb = new RGB();
            this.bold = this.italic = this.underline = false;
            this.fontSize = 9;
            this.fontFlag = 9;
            this.message = string.Empty;
        }

        public ClusterSendIMPacket(ByteBuffer buf, int length, QQUser user)
            : this(buf, length, user, ClusterCommand.SendIM)
        {
        }

        public ClusterSendIMPacket(ByteBuffer buf, int length, QQUser user, ClusterCommand subCommand)
            : base(buf, length, user, subCommand)
        {
        }

        protected internal override void PutBody(ByteBuffer buf)
        {
            buf.PutClusterCommand(this.SubCommand);
            buf.PutUInt(this.clusterId.Id);

            // Remembers where the two-byte length goes, so it can be filled in after the text and
            // font name are written.
            int pos = buf.Offset;
            buf.PutUShort(0); //Length

            // 讯息内容
            int index;
            int start = 0;
            string text;
            // Each 0x14 character marks a face code. The text before it is written as bytes, then
            // 0x14 and the low byte of the following character, and the scan resumes two
            // characters later. For the characters a, 0x14, 0x05, b it writes a, 0x14, 0x05, b.
            for (; (index = message.IndexOf('\x0014', start)) != -1; start = index + 2)
            {
                text = message.Substring(start, index - start);
                if (!text.Equals(""))
                {
                    buf.Put(Util.GetBytes(text));
                }

                buf.Put(0x14);
                buf.Put((byte) (message[index + 1] & 0xff));
            }
            // Writes whatever follows the last face code, or the whole message when it has none.
            if (start < message.Length)
            {
                text = message.Substring(start);
                buf.Put(Util.GetBytes(text));
            }

            // 字形
            byte[] fontData;
            try
            {
                // Throws ArgumentException on runtimes without a GB18030 encoding, in which case
                // the SIMSUN bytes are used instead.
                fontData = System.Text.Encoding.GetEncoding("GB18030").GetBytes(fontName);
            }
            catch (ArgumentException)
            {
                fontData = ClusterCommandPacket.SIMSUN;
            }

            int pos2 = buf.Offset;
            buf.Offset = pos;
            // The length covers the text bytes after the length field, the font name, and 10 fixed
            // bytes: 0x20, 0x00, flag, three colour bytes, two encoding bytes, 0x02 and the final
            // count. The offset then returns to the end.
            buf.PutUShort((ushort) (pos2 - pos - 2 + fontData.Length + 10));
            buf.Offset = pos2;

            buf.Put(0x20);
            buf.Put(0x00);
            buf.Put(fontFlag);
            buf.Put(rgb.R);
            buf.Put(rgb.G);
            buf.Put(rgb.B);
            buf.PutUShort((ushort) encoding);
            buf.Put(fontData);
            buf.Put(0x02);
            // The trailing count is the font name length plus nine, for example 13 for a 4-byte
            // name.
            buf.Put((byte) (fontData.Length + 9));
        }
    }
}
