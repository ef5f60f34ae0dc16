/*
 * Maps uins to FriendRemark values; a uin must be set before it is read.
 */
using System.Collections;
namespace Jallevex.QQ.QQCore.Bean
{
	public class FriendRemarkCollection
	{
		private readonly Hashtable table = new Hashtable();
		public FriendRemark this[uint uin]
		{
			get
			{
				return (FriendRemark)this.table[uin];
			}
			set
			{
				this.table[uin] = value;
			}
		}
	}
}
