/*
 * Reads one user record from the buffer, where fields are separated by 0x1e bytes and the record
 * ends at a 0x1f byte. The first field is decoded as text and passed to Util.GetUInt to give the
 * Uin. The second and third fields become Nick and Province, and the bytes after the last
 * separator become Face. Any fields from the fourth separator on, other than the last, are read
 * and discarded.
 */
namespace Jallevex.QQ.QQCore.Bean
{
    using System.IO;
    using System.Text;

    public struct UserInfo
    {
        private Uin uin;
        private string nick;
        private string province;
        private uint face;

        public Uin Uin => this.uin;

        public string Nick => this.nick;

        public string Province => this.province;

        public uint Face => this.face;

        public void ReadBean(ByteBuffer buf)
        {
            MemoryStream bytes = new MemoryStream();

            // 还没有 31 的时候
            // 遇到 30 转移字符的时候会进入分支
            // 这时候 state 会增加，同时会重设 bytes 
            int state = 0;

            byte b;
            while (true)
            {
                b = buf.Get();
                if (b == 0x1f)
                {
                    break;
                }
                if (b != 0x1e)
                {
                    bytes.WriteByte(b);
                    continue;
                }
                if (state == 0)
                {
                    this.uin = (Uin) Util.GetUInt(Encoding.Default.GetString(bytes.ToArray()), 8422190);
                }
                else if (state == 1)
                {
                    this.nick = Util.GetString(bytes.ToArray());
                }
                else if (state == 2)
                {
                    this.province = Util.GetString(bytes.ToArray());
                }

                state++;
                bytes.Flush();
                bytes.Position = 0;
                bytes.SetLength(0);
            }
            // With no 0x1e in the record, the whole record lands here as Face, and Uin, Nick and
            // Province keep their defaults.
            this.face = Util.GetUInt(Encoding.Default.GetString(bytes.ToArray()), 0);
        }
    }
}
