/*
 * Tracks partly received fragmented messages, keyed by message id, until every fragment has
 * arrived. Push files each fragment into a FragmentSet sized by the first fragment seen for that
 * id and reports when the set becomes complete. The caller then calls Pop to take the set out, and
 * Pop records the id so later fragments of it are rejected.
 */
namespace Jallevex.QQ.QQCore.Misc {
  using System.Collections;
  using Jallevex.QQ.QQCore.Bean;

  public class FragmentMap {
    protected FragmentSet Create(int size) { return new Jallevex.QQ.QQCore.Misc.FragmentSet(size); }
    
		/// <summary>
		/// Returns true only for the fragment that fills the last empty slot. Stale ids,
		/// out-of-range sequences and repeated slots are dropped with false.
		/// </summary>
		public bool Push(Fragmentable fragment) { 
			/* it is too old */
			if (tooold.ContainsKey(fragment.MessageId)) {
				return false;
			}

			if (fragment.Fragments.FragmentSequence >= fragment.Fragments.TotalFragments) {
				return false;
			}

			if (!hash.ContainsKey(fragment.MessageId)) {
				hash.Add(fragment.MessageId, Create(fragment.Fragments.TotalFragments));
			}

			FragmentSet fSet = (FragmentSet) hash[fragment.MessageId];
			// The set keeps the size from the first fragment, so a later fragment claiming a
			// larger total is checked here. For example, with size 3, a fragment numbered 4 of 5
			// is refused.
			if (fragment.Fragments.FragmentSequence >= fSet.Length) {
				return false;
			}

			if (fSet[fragment.Fragments] == null) {
				fSet[fragment.Fragments] = fragment;
				return fSet.Completed;
			} else {
				return false;
			}
		}

    private bool Completed(MessageId messageId) {
      FragmentSet fSet = (FragmentSet) hash[messageId];
      return fSet.Completed;
    }

    /// <summary>
    /// Removing the entry and adding the id to tooold makes Push reject any late fragment of this
    /// message.
    /// </summary>
    public FragmentSet Pop(MessageId messageId) {
      FragmentSet fSet = (FragmentSet) hash[messageId];
      hash.Remove(messageId);
	  tooold.Add(messageId, messageId);
      return fSet;
    }
		
    protected readonly Hashtable hash = new System.Collections.Hashtable();	
	protected readonly Hashtable tooold = new System.Collections.Hashtable();
    } // FragmentMap
} // namespace
