/*
 * Holds the fragments of one message in an array indexed by sequence number. Empty slots stay null
 * until filled, and the set counts as complete once none are null.
 */
namespace Jallevex.QQ.QQCore.Misc {
  using System;
  using System.Collections;
  using Jallevex.QQ.QQCore.Bean;

  /// <summary>
  /// Enumeration yields every slot in sequence order, including null slots of an incomplete set.
  /// </summary>
  public class FragmentSet : IEnumerable {
    internal class FragmentEnumerator : IEnumerator {
      private readonly Jallevex.QQ.QQCore.Misc.FragmentSet fSet;
      
      /// <summary>
      ///  Enumerator Index
      /// </summary>
      private int index;

      internal FragmentEnumerator(Jallevex.QQ.QQCore.Misc.FragmentSet fSet) {
        this.fSet = fSet; index = -1;
      }

      public void Reset() { index = -1; }
      public object Current { get { return fSet.fragmentables[index]; } }
      public bool MoveNext() { return (++index) < fSet.fragmentables.Length; }
    } // enumerator

		/// <summary>
		/// Scans every slot and stops at the first null. A set of size 0 has no slots and reports
		/// true.
		/// </summary>
		public bool Completed {
			get {
				foreach (Fragmentable f in fragmentables) {
					if (f == null) {
						return false;
					}
				}
				return true;
			}
		}

		public int Length {
      get { return fragmentables.Length; }
    }  
  
    /// <summary>
    /// The index is FragmentSequence with no range check of its own, so an out-of-range sequence
    /// throws. FragmentMap.Push checks the range against Length before using it.
    /// </summary>
    public Fragmentable this [Fragments fragments] {
      get { return fragmentables[fragments.FragmentSequence]; }
      set { fragmentables[fragments.FragmentSequence] = value; }
    }
	
    public FragmentSet(int size) { fragmentables = new Fragmentable[size]; }

    private readonly Fragmentable[] fragmentables;  	

    public IEnumerator GetEnumerator() { return new FragmentEnumerator(this); }
    } // FragmentSet
} // namespace
