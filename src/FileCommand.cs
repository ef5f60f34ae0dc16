/*
 * 16-bit file transfer commands. Several come in request and ack pairs one apart, such as
 * HeartBeat and HeartBeatAck, or Ping and Pong.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FileCommand : ushort
	{
		YesIAmBehindFirewall = 0x0040,
		HeartBeat = 0x0001,
		HeartBeatAck = 0x0002,
		TransferFinished = 0x0003,
		FileOp = 0x0007,
		FileOpAck = 0x0008,
		SenderHello = 0x0031,
		SenderHelloAck = 0x0032,
		ReceiverHello = 0x0033,
		ReceiverHelloAck = 0x0034,
		NotifyIPAck = 0x003C,
		Ping = 0x003D,
		Pong = 0x003E
	}
}
