/*
 * Builds the outgoing packet that assigns friends to groups. Each friend is written as a 4-byte
 * number followed by a 1-byte group index.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out {
  using Jallevex.QQ.QQCore.Bean;

  /// <summary>
  /// Summary description for UploadFriendGroupingPacket.
  /// </summary>
  public sealed class UploadFriendGroupingPacket : BasicOutPacket {
    private uint[][] friends;

    protected internal override void PutBody(ByteBuffer buf) {
      // When Friends is null, the body is written empty.
      if (friends == null) { return; }
      
      // The group index is the outer array position. For {{10},{20,30}} the body is 10,0 then 20,1
      // then 30,1. Null groups write nothing but still use up their index, and the (byte) cast
      // wraps past 255.
      for (int i = 0; i < friends.Length; i++) {
        uint[] group = friends[i];
        if (group != null) {
          for (int j = 0; j < group.Length; j++) {
            buf.PutUInt(group[j]);
            buf.Put((byte) i);
          } // for j
        } // if
      } // for i
    } // method

    // ------------------- Public -------------------

    public override string PacketName { get { return "Upload Group Friend Packet"; } }
    public uint[][] Friends { get { return friends; } set { friends = value; } }

    public UploadFriendGroupingPacket(QQUser user) : base(Command.UploadFriendGrouping, true, user) {}
    public UploadFriendGroupingPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user) {}
  }     
}
