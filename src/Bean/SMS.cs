namespace Jallevex.QQ.QQCore.Bean {
  using System;

  /// <summary>
  /// Represents a SMS Message sent from Mobile Phone.
  /// </summary>
  public struct SMS { // immutable
    public string Message { get { return message; } }
    public Uin Sender { get { return sender; } }
    public string SenderName { get { return senderName; } }

    /// <summary>
    /// This method mutates the struct, so calling it on a copy fills only the copy. Layout: 0x01,
    /// 4-byte uin, 2 skipped bytes, name (0x00, limit 13), one separator byte, then 0x00-terminated
    /// message.
    /// </summary>
    public void readBindUserSMS(ByteBuffer buf) {
      buf.Get();                                // 0x01
      sender = (Uin) buf.GetUInt();             // 4 Byte sender UIN
      buf.Get();                                // 2 Byte unknown
      buf.Get();
      senderName = Util.GetString(buf, 0x00, 13);
      buf.Get();                                // 0x00
      message = Util.GetString(buf, (byte)0x00);
    }

    /// <summary>
    /// Same layout as readBindUserSMS, except a 4-byte server timestamp and an extra separator come
    /// before the message. The timestamp is discarded.
    /// </summary>
    public void readMobileQQSMS(ByteBuffer buf) {
      buf.Get();                                // 0x01
      sender = (Uin) buf.GetUInt();             // 4 Byte sender UIN
      buf.Get();                                // 2 Byte unknown
      buf.Get();
      senderName = Util.GetString(buf, 0x00, 13);
      buf.Get();                                // 0x00
      buf.GetUInt();                            // 4 Bytes Server Timestamp
      buf.Get();                                // 0x00
      message = Util.GetString(buf, (byte)0x00);      // Message
    }

    private string message;
    private Uin sender;
    private string senderName;
  }
}
