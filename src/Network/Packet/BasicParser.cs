/*
 * Recognises Basic (0x02) packets and turns them into typed packet objects, for UDP datagrams and
 * for TCP streams. A TCP packet carries a 2-byte length before the header, so every field is read
 * 2 bytes further from Offset than in UDP. Accept decides whether a buffer is such a packet.
 * IsIncoming then picks between ParseIncoming and ParseOutcoming, which both dispatch on the
 * command field. GetHash packs command and sequence into one int key.
 */
namespace Jallevex.QQ.QQCore.Network.Packet {
  using Jallevex.QQ.QQCore.Bean;


  /// <summary>
  /// BasicParser parses the Basic Packet (0x02) only.
  /// </summary>
  public sealed class BasicParser : IParser {
    /// <summary>
    /// The command sits at Offset+3 in UDP and at Offset+5 in TCP, because of the 2-byte length
    /// prefix.
    /// </summary>
    private Command GetCommand(ByteBuffer buf, bool udp) { return (Command) (udp ? buf.GetUShort(buf.Offset + 3) : buf.GetUShort(buf.Offset + 5)); }
    /// <summary>
    /// UDP takes the whole buffer as one packet, while TCP reads the length prefix at Offset.
    /// </summary>
    public int GetLength(ByteBuffer buf, bool udp) { return udp ? buf.Size : buf.GetUShort(buf.Offset); }
    private ushort GetSequence(ByteBuffer buf, bool udp) { return udp ? buf.GetUShort(buf.Offset + 5) : buf.GetUShort(buf.Offset + 7); }

    public bool Accept(ByteBuffer buf, bool udp) {
      int length = buf.Size;
      // An empty buffer is never accepted.
      if (length <= 0) {
        return false;
      }

      if (udp) {
        return CheckUdp(buf);
      } else {
        return CheckTcp(buf);
      } // if
    } // method

    private bool CheckUdp(ByteBuffer buf) {
      /* first byte after offset */
      if (buf.GetPacketHeader(buf.Offset) == PacketHeader.Basic) {
        // The packet must start with the Basic header byte and end with the 0x03 tail byte at
        // Limit-1.
        if (buf.Get(buf.Limit - 1) == 0x03) {
          return true;
        }
      }
      return false;
    }

    private bool CheckTcp(ByteBuffer buf) {
      /* length field at offset + 0 = 2 bytes */
      int length = buf.Size;

      if (length < 2) {
        return false;
      }

      // The length prefix may not claim more bytes than the buffer holds. A shorter claim still
      // passes this check.
      int bodyLength = buf.GetUShort(buf.Offset);
      if (bodyLength > length) {
        return false;
      }
      
      /* first byte after offset + 2 */
      if (buf.Get(buf.Offset + 2) == 0x02) {
        if (buf.Get(buf.Limit - 1) == 0x03) {
          return true;
        }
      }
      return false;
    }

    public int GetHash(ByteBuffer buf, bool udp) {
      Command cmd = GetCommand(buf, udp);
      ushort seq = GetSequence(buf, udp);

      // The command fills the low 16 bits and the sequence the high 16. For example, command
      // 0x0022 with sequence 0x0005 gives 0x00050022. A sequence of 0x8000 or more makes the
      // result negative.
      return ((ushort) cmd) | (seq << 16);
    }

    public bool IsIncoming(ByteBuffer buf, bool udp) {
      // The version field is 2 bytes after the header. A packet carrying this one client version
      // counts as outgoing, and any other version counts as incoming.
      ClientVersion version = (ClientVersion) (udp ? buf.GetUShort(buf.Offset + 1) : buf.GetUShort(buf.Offset + 3));
      return version != ClientVersion.TM3_0_Build_1209;
    }

    public InPacket ParseIncoming(ByteBuffer buf, int length, bool udp, QQUser user) {
      Command cmd = GetCommand(buf, udp);
      // Unmatched commands fall through to UnknownInPacket, so the result is never null. Commands
      // handled only here, such as RecvMsgSys, RecvFriendChangeStatus and ClusterDataOp, have no
      // outgoing counterpart in ParseOutcoming.
      switch (cmd) {
      case Command.KeepAlive:      return new In.KeepAliveReplyPacket(buf, length, user);
      case Command.ModifyInfo:     return new In.ModifyInfoReplyPacket(buf, length, user);

      case Command.SearchUser:     return new In.SearchUserReplyPacket(buf, length, user);
      case Command.AddFriend:      return new In.AddFriendReplyPacket(buf, length, user);
      case Command.DeleteFriend:   return new In.DeleteFriendReplyPacket(buf, length, user);
      case Command.RemoveSelf:     return new In.RemoveSelfReplyPacket(buf, length, user);
      case Command.AddFriendAuth:  return new In.AddFriendAuthReplyPacket(buf, length, user);
      case Command.GetUserInfo:    return new In.GetUserInfoReplyPacket(buf, length, user);

      case Command.ChangeStatus:   return new In.ChangeStatusReplyPacket(buf, length, user);
      case Command.SendIM:         return new In.SendIMReplyPacket(buf, length, user);
      case Command.RecvIM:         return new In.ReceiveIMPacket(buf, length, user);

      case Command.Login:              return new In.LoginReplyPacket(buf, length, user);
      case Command.GetFriendList:      return new In.GetFriendListReplyPacket(buf, length, user);
      case Command.GetFriendOnline:    return new In.GetFriendOnlineReplyPacket(buf, length, user);

      case Command.RequestLoginToken:       return new In.RequestLoginTokenReplyPacket(buf, length, user);
	  case Command.RecvMsgSys:              return new In.SystemNotificationPacket(buf, length, user);
      case Command.RecvFriendChangeStatus:  return new In.FriendChangeStatusPacket(buf, length, user);
	  case Command.DownloadFriendGrouping:  return new In.DownloadFriendGroupingReplyPacket(buf, length, user);
	  case Command.UploadFriendGrouping:    return new In.UploadFriendGroupingReplyPacket(buf, length, user);
	  case Command.GroupDataOp:             return new In.GroupingNamesOpReplyPacket(buf, length, user);
	  case Command.FriendDataOp:            return new In.FriendCommentCommandReplyPacket(buf, length, user);
	  case Command.ClusterCommand:          return new In.ClusterCommandReplyPacket(buf, length, user);
	  case Command.AdvancedSearch:          return new In.AdvancedSearchUserReplyPacket(buf, length, user);
	  case Command.RequestKey:              return new In.RequestKeyReplyPacket(buf, length, user);
	  case Command.SendSMS:                 return new In.SendSMSReplyPacket(buf, length, user);
			case Command.ClusterDataOp:				return new In.GetTempClusterOnlineMemberReplyPacket(buf, length, user);

      default:                              return new In.UnknownInPacket(buf, length, user);
      } // switch
    } // method

    public OutPacket ParseOutcoming(ByteBuffer buf, int length, bool udp, QQUser user) {
      Command cmd = GetCommand(buf, udp);
      // This mirrors ParseIncoming for packets sent by the client. Logout appears only here, so an
      // incoming Logout becomes UnknownInPacket.
      switch (cmd) {
      case Command.KeepAlive:      return new Out.KeepAlivePacket(buf, length, user);
      case Command.Logout:         return new Out.LogoutPacket(buf, length, user);
      case Command.ModifyInfo:     return new Out.ModifyInfoPacket(buf, length, user);

      case Command.SearchUser:     return new Out.SearchUserPacket(buf, length, user);
      case Command.AddFriend:      return new Out.AddFriendPacket(buf, length, user);
      case Command.DeleteFriend:   return new Out.DeleteFriendPacket(buf, length, user);
      case Command.RemoveSelf:     return new Out.RemoveSelfPacket(buf, length, user);
      case Command.AddFriendAuth:  return new Out.AddFriendAuthPacket(buf, length, user);
      case Command.GetUserInfo:    return new Out.GetUserInfoPacket(buf, length, user);

      case Command.ChangeStatus:   return new Out.ChangeStatusPacket(buf, length, user);
      case Command.SendIM:         return new Out.SendIMPacket(buf, length, user);
      case Command.RecvIM:         return new Out.ReceiveIMReplyPacket(buf, length, user);

      case Command.Login:          return new Out.LoginPacket(buf, length, user);
      case Command.GetFriendList:  return new Out.GetFriendListPacket(buf, length, user);
      case Command.GetFriendOnline:return new Out.GetFriendOnlinePacket(buf, length, user);

      case Command.RequestLoginToken:	return new Out.RequestLoginTokenPacket(buf, length, user);
	  case Command.UploadFriendGrouping:    return new Out.UploadFriendGroupingPacket(buf, length, user);
	  case Command.DownloadFriendGrouping:  return new Out.DownloadFriendGroupingPacket(buf, length, user);
      case Command.GroupDataOp:             return new Out.GroupingNamesOpPacket(buf, length, user);
      case Command.FriendDataOp:            return new Out.FriendCommentCommandPacket(buf, length, user);
	  // ClusterCommand is built through a static Parse method rather than a constructor, unlike
	  // the other cases.
	  case Command.ClusterCommand:          return Out.ClusterCommandPacket.Parse(buf, length, user);
      case Command.AdvancedSearch:          return new Out.AdvancedSearchUserPacket(buf, length, user);
	  case Command.RequestKey:              return new Out.RequestKeyPacket(buf, length, user);

					case Command.SendSMS:													return new Out.SendSMSPacket(buf, length, user);
      default:                              return new Out.UnknownOutPacket(buf, length, user);
      } // switch
    } // method

    /// <summary>
    /// No packet is ever reported as a duplicate by this parser.
    /// </summary>
    public bool IsDuplicated(ByteBuffer buf, bool udp) {
      return false;
    }
  } // class
} // namespace
