namespace Jallevex.QQ.QQCore.Misc {
  /// <summary>
  /// Represents Fragments, as part of a full TCP/IP, Basic packet.
  /// Fragments are error-checking mechanism and defragmenter helper.
  /// </summary>
  public struct Fragments { // immutable
    public static Fragments Empty { get { return empty; } }

    public byte TotalFragments { get { return totalFragments; } }   // VII - 1
    public byte FragmentSequence { get { return fragmentSequence; } } // VII - 2

    /// <summary>
    /// Both values are cast to byte, so 256 wraps to 0. A total of 0 makes FragmentMap reject every
    /// sequence.
    /// </summary>
    public Fragments(int totalFragments, int fragmentSequence) {
      this.totalFragments = (byte) totalFragments;
      this.fragmentSequence = (byte) fragmentSequence;
    }

    public override string ToString() { return string.Format("[{0}/{1}]", fragmentSequence, totalFragments); }

    /// <summary>
    /// An unfragmented packet is one fragment at sequence 0, shown as "[0/1]".
    /// </summary>
    private static readonly Fragments empty = new Fragments(1, 0);

    private byte totalFragments;
    private byte fragmentSequence;
  }
} // namespace
