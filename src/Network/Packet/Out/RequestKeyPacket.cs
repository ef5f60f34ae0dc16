/*
 * Builds the outgoing RequestKey packet, whose body is the single byte of the Request value, or
 * rebuilds one from received bytes.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out {
  using Jallevex.QQ.QQCore.Bean;

  /// <summary>
  /// Summary description for RequestKeyPacket.
  /// </summary>
  public sealed class RequestKeyPacket : BasicOutPacket {
    private Request request;

    /// <summary>
    /// The Request value is cast to one byte, so only its low 8 bits are sent.
    /// </summary>
    protected internal override void PutBody(ByteBuffer buf) { buf.Put((byte) request); }
    public override string PacketName { get { return "Request Key Packet"; } }
    public Request Request { get { return request; } set { request = value; } }

    public RequestKeyPacket(QQUser user) : base(Command.RequestKey, true, user) {}
    public RequestKeyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user) {}
  } // class
} // namespace
