/*
 * Builds the 0x05 transfer packets for sending a file or image, in one of three shapes chosen by
 * the flags. The first is a request header carrying digests, size and file name, the second a data
 * packet carrying one fragment, and the third a short reply. Every shape begins with an eight-byte
 * marker, the session id and four zero bytes.
 */
namespace Jallevex.QQ.QQCore.Network.Packet._05
{
    using Jallevex.QQ.QQCore.Bean;

    /// <summary>
    /// (0x05)
    /// </summary>
    public sealed class TransferPacket : _05OutPacket
    {
        private bool dataReply;
        private bool data;
        private byte[] fragment;
        private string fileName;
        private uint imageLength;
        private bool last;
        private byte[] md5;
        private bool requestSend;
        private uint sessionId;

        protected internal override int CryptographStart => -1;

        public uint ImageLength
        {
            get => this.imageLength;
            set => this.imageLength = value;
        }

        public byte[] Md5
        {
            get => this.md5;
            set => this.md5 = value;
        }

        public uint SessionId
        {
            get => this.sessionId;
            set => this.sessionId = value;
        }

        public string FileName
        {
            get => this.fileName;
            set => this.fileName = value;
        }

        public byte[] Fragment
        {
            get => this.fragment;
            set => this.fragment = value;
        }

        public bool RequestSend
        {
            get => this.requestSend;
            set => this.requestSend = value;
        }

        public bool DataReply
        {
            get => this.dataReply;
            set => this.dataReply = value;
        }

        #region Construct
        /// <summary>
        /// File Transfer data packet
        /// </summary>
        public TransferPacket(QQUser user, bool data, bool last)
            : base(Command.Transfer, !data || last, user)
        {
            // The second base argument is true for a header and for the last fragment, and false
            // for intermediate fragments. requestSend selects the header and data shapes.
            this.data = data;
            this.last = last;
            this.requestSend = true;
        }

        public TransferPacket(QQUser user)
            : base(Command.Transfer, false, user)
        {
            // Selects the reply shape; DataReply defaults to the four-byte form.
            this.requestSend = false;
            this.dataReply = false;
        }

        public TransferPacket(ByteBuffer buf, int length, QQUser user)
            : base(buf, length, user)
        {
        }
        #endregion

        protected internal override void PutBody(ByteBuffer buf)
        {
            if (this.requestSend)
            {
                if (this.data)
                {
                    if (this.last)
                    {
                        // The marker ends in 0x00 for the last fragment and in 0x01 for any
                        // earlier one.
                        buf.PutLong(0x100000000000000L);
                    }
                    else
                    {
                        buf.PutLong(0x100000000000001L);
                    }
                    buf.PutUInt(this.sessionId);
                    buf.PutUInt(0);
                    // The fragment length goes in two bytes, so a fragment must not exceed 65535
                    // bytes.
                    buf.PutUShort((ushort) this.fragment.Length);
                    buf.Put(this.fragment);
                }
                else
                {
                    buf.PutLong(0x100000000000000L);
                    buf.PutUInt(this.sessionId);
                    buf.PutUInt(0);
                    buf.PutUShort(0);
                    // Two length fields sit here back to back, and both are filled with the same
                    // value once the end of the header is known.
                    int offset = buf.Offset;
                    buf.PutUShort(0);
                    buf.Put(this.md5);

                    byte[] name = Util.GetBytes(this.fileName);
                    buf.Put(Util.DoMD5(name));
                    buf.PutUInt(this.imageLength);
                    // This is the character count of fileName, not the length of the name bytes
                    // written next.
                    buf.PutUShort((ushort) this.fileName.Length);
                    buf.Put(name);
                    buf.PutLong(0L);
                    // Counts from the second length field to the end. With 16-byte digests and a
                    // 10-byte name that is 2+16+16+4+2+10+8 = 58.
                    ushort length = (ushort) (buf.Offset - offset);
                    buf.PutUShort(offset - 2, length);
                    buf.PutUShort(offset, length);
                }
            }
            else
            {
                buf.PutLong(0x100000000000000L);
                buf.PutUInt(this.sessionId);
                buf.PutUInt(0);
                // A data reply writes length 1 with the byte 2; otherwise it writes length 4 with
                // four zero bytes.
                if (this.dataReply)
                {
                    buf.PutUShort(1);
                    buf.Put(2);
                }
                else
                {
                    buf.PutUShort(4);
                    buf.PutUInt(0);
                }
            }
        }
    }
}
