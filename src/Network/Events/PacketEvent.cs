namespace Jallevex.QQ.QQCore.Network.Events {
  using System;
  using Jallevex.QQ.QQCore.Network.Packet;

  /// <summary>
  /// Represents packet event with one property: Source.
  /// </summary>
  [Serializable]
  public sealed class PacketEvent : EventArgs {                 // immutable
    public object Source { get { return source; } }

    public PacketEvent(object source) { this.source = source; }
    private object source;
  } // class
} // namespace
