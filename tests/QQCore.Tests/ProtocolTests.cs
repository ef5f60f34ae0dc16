/*
 * Checks the library's wire rules without a network: the cipher round trip, basic parsing over UDP
 * and over TCP with its length prefix, reading IM, SMS and outgoing packets, and joining split
 * messages. Server-side packets are built by hand and encrypted with one fixed key that every test
 * user holds as its session key, so the parsers can decrypt them. Outgoing packets are filled as a
 * client sends them and then read back with Parsers.ParserOutcoming. The reassembly test uses a
 * Client only as a listener and never starts it.
 */
using System;
using System.Linq;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Bean;
using Jallevex.QQ.QQCore.Misc;
using Jallevex.QQ.QQCore.Network.Packet;
using Jallevex.QQ.QQCore.Network.Packet.In;
using Jallevex.QQ.QQCore.Network.Packet.Out;
using Jallevex.QQ.QQCore.Network.Packet._05;
using Xunit;

namespace QQCore.Tests
{
	/// <summary>
	/// The rules the jobs rest on: the cipher, the parsers, the packet layouts and the reassembly of
	/// split messages.
	/// </summary>
	public class ProtocolTests
	{
		/// <summary>
		/// Bytes 1 through 16; Util.DoMD5 of this key serves as the wrong key in the decryption
		/// tests.
		/// </summary>
		private static readonly byte[] key = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();

		/// <summary>
		/// Uin 10001 with the shared key. The udp flag decides whether parsers expect the two-byte
		/// length prefix.
		/// </summary>
		private static QQUser User(bool udp)
		{
			QQUser user = new QQUser(10001, "alice");
			user.Udp = udp;
			user.SessionKey = key;
			return user;
		}

		/// <summary>
		/// A packet as the server writes it: [length over TCP] 0x02, version, command, sequence,
		/// body encrypted with the session key, 0x03.
		/// </summary>
		private static ByteBuffer ServerPacket(Command command, ushort sequence, byte[] body, bool udp)
		{
			ByteBuffer buf = ByteBuffer.Allocate();
			if (!udp)
				buf.PutUShort(0);
			buf.Put(0x02);
			buf.PutUShort((ushort)ClientVersion.Server0100);
			buf.PutUShort((ushort)command);
			buf.PutUShort(sequence);
			buf.Put(Crypter.Encrypt(body, key));
			buf.Put(0x03);
			// Over TCP the two bytes reserved at offset 0 are overwritten with the total length,
			// and that total includes the prefix itself.
			if (!udp)
				buf.PutUShort(0, (ushort)buf.Offset);
			// Flip moves reading back to the start, so Size is the packet length that the parser's
			// GetLength must match.
			buf.Flip();
			return buf;
		}

		private static ByteBuffer Filled(OutPacket packet)
		{
			ByteBuffer buf = ByteBuffer.Allocate();
			// Fill writes the packet's full wire form, header through tail, as the network layer
			// would send it.
			packet.Fill(buf);
			buf.Flip();
			return buf;
		}

		[Fact]
		public void CipherRoundTripsAndRefusesAWrongKey()
		{
			// Lengths 0 to 19 cover empty input and sizes on both sides of the 8-byte block
			// boundaries.
			for (int length = 0; length < 20; length++)
			{
				byte[] plain = Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();
				byte[] cipher = Crypter.Encrypt(plain, key);
				Assert.Equal(0, cipher.Length % 8);
				Assert.Equal(plain, Crypter.Decrypt(cipher, key));
				// A wrong key must give null, not garbage; this is how a session-key mismatch
				// becomes detectable.
				Assert.Null(Crypter.Decrypt(cipher, Util.DoMD5(key)));
			}
			// Twelve bytes is not a multiple of 8, so it cannot be Encrypt output, and decrypting
			// it also gives null.
			Assert.Null(Crypter.Decrypt(new byte[12], key));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void BasicParserReadsAServerPacket(bool udp)
		{
			BasicParser parser = new BasicParser();
			ByteBuffer buf = ServerPacket(Command.ChangeStatus, 0x8005, new byte[] { 0x30 }, udp);
			Assert.True(parser.Accept(buf, udp));
			Assert.Equal(buf.Size, parser.GetLength(buf, udp));
			Assert.Equal(unchecked((int)0x8005000D), parser.GetHash(buf, udp));
			Assert.True(parser.IsIncoming(buf, udp));
			// A packet the client fills is judged not incoming by the same parser, so direction is
			// told from the bytes alone.
			Assert.False(parser.IsIncoming(Filled(new KeepAlivePacket(User(udp))), udp));

			// The one-byte body 0x30 is read as ChangeStatusReply.Ok, and the reply keeps the
			// packet's sequence.
			ChangeStatusReplyPacket reply = Assert.IsType<ChangeStatusReplyPacket>(Parsers.ParserIncoming(buf, udp, User(udp)));
			Assert.Equal(ChangeStatusReply.Ok, reply.ReplyCode);
			Assert.Equal(0x8005, reply.Sequence);
			// Every byte is consumed, so a following packet in the same buffer would start at the
			// current offset.
			Assert.False(buf.HasRemaining);
		}

		[Fact]
		public void TcpPacketsAreSplitByTheirLengthAndAPartOneWaits()
		{
			// Two TCP packets are joined in one buffer. Each ParserIncoming call reads exactly one
			// of them by its length prefix and leaves the buffer at the next.
			ByteBuffer one = ServerPacket(Command.SendIM, 1, new byte[] { 0 }, false);
			ByteBuffer two = ServerPacket(Command.DeleteFriend, 2, new byte[] { 0 }, false);
			ByteBuffer both = ByteBuffer.Allocate();
			both.Put(one.Buffer.Take(one.Size).ToArray());
			both.Put(two.Buffer.Take(two.Size).ToArray());
			both.Flip();
			Assert.IsType<SendIMReplyPacket>(Parsers.ParserIncoming(both, false, User(false)));
			Assert.IsType<DeleteFriendReplyPacket>(Parsers.ParserIncoming(both, false, User(false)));

			// Without its final byte the packet is refused by Accept, so a reader waits for more
			// data instead of parsing a partial packet.
			ByteBuffer part = ByteBuffer.Wrap(one.Buffer.Take(one.Size - 1).ToArray());
			Assert.False(Parsers.Accept(part, false));
		}

		[Fact]
		public void ABodyThatDoesNotDecryptOrIsTooShortFailsAsAParseError()
		{
			// Same bytes, different session key: decryption fails, and that surfaces as a
			// PacketParseException, not as a null packet.
			QQUser other = User(true);
			other.SessionKey = Util.DoMD5(key);
			Assert.Throws<PacketParseException>(() => Parsers.ParserIncoming(ServerPacket(Command.SendIM, 1, new byte[] { 0 }, true), true, other));
			// With the right key, a one-byte KeepAlive body is still too short for its reply
			// layout and also fails as a parse error.
			Assert.Throws<PacketParseException>(() => Parsers.ParserIncoming(ServerPacket(Command.KeepAlive, 1, new byte[] { 0 }, true), true, User(true)));
			// An unknown command is not an error; even with an empty body it comes back as
			// UnknownInPacket.
			Assert.IsType<UnknownInPacket>(Parsers.ParserIncoming(ServerPacket((Command)0x77, 1, new byte[0], true), true, User(true)));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void AnOutPacketIsReadBackAsItWasFilled(bool udp)
		{
			RemoveSelfPacket packet = new RemoveSelfPacket(User(udp));
			// 10002 is 0x2712, so the body read back is that uin as four big-endian bytes.
			packet.RemoveFrom = 10002;
			ByteBuffer buf = Filled(packet);
			Assert.True(Parsers.Accept(buf, udp));

			// Reading back decrypts with the same session key and keeps the sequence that Fill
			// assigned.
			RemoveSelfPacket read = Assert.IsType<RemoveSelfPacket>(Parsers.ParserOutcoming(buf, udp, User(udp)));
			Assert.Equal(packet.Sequence, read.Sequence);
			Assert.Equal(new byte[] { 0, 0, 0x27, 0x12 }, read.Body);
		}

		/// <summary>
		/// A NormalIM body: font flag, fragments, message id, reply type, text, 0x00, font block.
		/// </summary>
		private static NormalIM Im(int total, int sequence, ushort id, byte[] text, bool font = true)
		{
			// The bytes are built here and then read with ReadBean, so each test checks the
			// reader, not a builder.
			ByteBuffer buf = ByteBuffer.Allocate();
			// Flag 1 makes the reader expect the font block after the 0x00 text terminator; flag 0
			// ends the body there.
			buf.PutUInt(font ? 1u : 0u);
			// Fragment count, then this fragment's index, then the message id that groups the
			// fragments of one message.
			buf.Put((byte)total);
			buf.Put((byte)sequence);
			buf.PutUShort(id);
			buf.Put((byte)IMReplyType.Normal);
			buf.Put(text);
			buf.Put(0x00);
			if (font)
			{
				buf.Put(new byte[] { 0xAA, 1, 2, 3, 0 });
				buf.PutUShort((ushort)IMEncoding.zh_CN);
				buf.Put(Util.GetBytes("宋体"));
				buf.Put(13);
			}
			buf.Flip();
			NormalIM im = new NormalIM();
			im.ReadBean(buf);
			return im;
		}

		[Fact]
		public void NormalIMReadsTextCustomFacesAndFont()
		{
			// Both custom-face forms, this long one and the short 0x15 0x34 form with one
			// following byte, become \x15 followed by '0' in Message, while the text around them
			// is kept.
			byte[] newFace = new byte[] { 0x15, 0x33 }.Concat(new byte[37]).Concat(new byte[] { 65 + 3, 9, 9, 9 }).ToArray();
			byte[] text = Util.GetBytes("你好").Concat(newFace).Concat(new byte[] { 0x15, 0x34, 0x07 }).Concat(Util.GetBytes("!")).ToArray();
			NormalIM im = Im(1, 0, 5, text);
			Assert.Equal("你好\x15" + "0\x15" + "0!", im.Message);
			Assert.True(im.HasFontAttribute);
			Assert.Equal(10, im.FontSize);
			Assert.True(im.Bold);
			Assert.False(im.Italic);
			Assert.True(im.Underline);
			Assert.Equal(new RGB(1, 2, 3).ToString(), im.Rgb.ToString());
			Assert.Equal("宋体", im.FontName);
			// The zh_CN encoding id is reported by name as GB18030.
			Assert.Equal("GB18030", im.Encoding);

			Assert.False(Im(1, 0, 5, Util.GetBytes("x"), false).HasFontAttribute);
		}

		[Fact]
		public void SmsReadsSenderNameAndMessage()
		{
			// Sender name and message each end with 0x00, and the reader must step over the extra
			// 0x00 between them.
			ByteBuffer buf = ByteBuffer.Allocate();
			buf.Put(0x01);
			buf.PutUInt(10002);
			buf.PutUShort(0);
			buf.Put(Util.GetBytes("Bob"));
			buf.Put(0x00);
			buf.Put(0x00);
			buf.Put(Util.GetBytes("短信 text"));
			buf.Put(0x00);
			buf.Flip();
			SMS sms = new SMS();
			sms.readBindUserSMS(buf);
			Assert.Equal(10002u, (uint)sms.Sender);
			Assert.Equal("Bob", sms.SenderName);
			Assert.Equal("短信 text", sms.Message);
		}

		[Fact]
		public void SplitMessagesAreJoinedOnceInOrderWhateverTheyArriveIn()
		{
			// Only a listener is made here, so IMReceive_Normal runs reassembly on the test thread
			// and any IMReceive_Normal0 call is recorded before the method returns.
			Client client = new Client(10001, "alice", true);
			ReceiveIMHeader header = new ReceiveIMHeader();
			NormalIMHeader normal = new NormalIMHeader();
			// Fragments 2 and 0 of message 9 arrive, with 0 sent twice. The duplicate must not
			// count towards the three, so nothing is delivered yet.
			client.IMReceive_Normal(header, normal, Im(3, 2, 9, Util.GetBytes("c")));
			client.IMReceive_Normal(header, normal, Im(3, 0, 9, Util.GetBytes("a")));
			client.IMReceive_Normal(header, normal, Im(3, 0, 9, Util.GetBytes("a")));
			Assert.False(client.Seen("IMReceive_Normal0"));
			client.IMReceive_Normal(header, normal, Im(3, 1, 9, Util.GetBytes("b")));
			// Fragment 1 completes the set, and the text is joined by index, not by arrival order,
			// giving abc.
			Assert.Equal("abc", client.Take<NormalIM>("IMReceive_Normal0").Message);

			// A late repeat of a finished message does not deliver it again, and index 5 of a
			// two-fragment message does not produce one either.
			client.IMReceive_Normal(header, normal, Im(3, 1, 9, Util.GetBytes("b")));
			client.IMReceive_Normal(header, normal, Im(2, 5, 10, Util.GetBytes("z")));
			Assert.False(client.Seen("IMReceive_Normal0"));
		}

		[Fact]
		public void ToSubTextsCutsFiftyCharacterPieces()
		{
			// 120 characters are cut into pieces of 50, 50 and 20, with the remainder last; an
			// empty text gives no pieces.
			string text = new string('x', 100) + new string('y', 20);
			Assert.Equal(new[] { 50, 50, 20 }, UpperLayerAdapterBase.ToSubTexts(text).Select(s => s.Length));
			Assert.Equal(new string('y', 20), UpperLayerAdapterBase.ToSubTexts(text)[2]);
			Assert.Empty(UpperLayerAdapterBase.ToSubTexts(""));
		}

		[Fact]
		public void ClusterSendIMPatchesItsLength()
		{
			ClusterSendIMPacket packet = new ClusterSendIMPacket(User(true));
			packet.ClusterId = 1000;
			packet.Message = "hi\x14\x05!";
			ClusterSendIMPacket read = Assert.IsType<ClusterSendIMPacket>(Parsers.ParserOutcoming(Filled(packet), true, User(true)));
			ByteBuffer body = ByteBuffer.Wrap(read.Body);
			Assert.Equal((byte)ClusterCommand.SendIM, body.Get());
			Assert.Equal(1000u, body.GetUInt());
			// The five message characters give a length field of 5 + 4 + 10 = 19, and the 7 bytes
			// before the text plus 19 give the 26-byte body.
			Assert.Equal(5 + 4 + 10, body.GetUShort());
			Assert.Equal(new byte[] { (byte)'h', (byte)'i', 0x14, 0x05, (byte)'!', 0x20, 0x00, 9 }, read.Body.Skip(7).Take(8));
			// After the text come 0x20, 0x00 and 9, and the body's last byte is 4 + 9 = 13.
			Assert.Equal(4 + 9, read.Body.Last());
			Assert.Equal(7 + 19, read.Body.Length);
		}

		[Fact]
		public void TransferHeaderPatchesBothLengths()
		{
			QQUser user = User(true);
			TransferPacket packet = new TransferPacket(user, false, false);
			packet.SessionId = 3;
			packet.Md5 = new byte[16];
			packet.FileName = "face01.gif";
			packet.ImageLength = 300;
			TransferPacket read = Assert.IsType<TransferPacket>(Parsers.ParserOutcoming(Filled(packet), true, user));
			ByteBuffer body = ByteBuffer.Wrap(read.Body);
			body.Offset = 16;
			// Both lengths at offset 16 read 58, and 16 + 2 + 58 = 76 is the whole body, so the
			// first length counts everything after itself, including the second.
			Assert.Equal(58, body.GetUShort());
			Assert.Equal(58, body.GetUShort());
			Assert.Equal(16 + 2 + 58, read.Body.Length);
		}
	}
}
