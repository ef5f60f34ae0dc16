/*
 * Wraps a ushort message number as a value type with value equality; Empty and default both hold
 * 0.
 */
using System;

namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// Summary description for MessageId.
	/// </summary>
	public struct MessageId
	{
		private ushort id;
		private static readonly MessageId empty = new MessageId(0);

		public static MessageId Empty
		{
			get{return empty;}
		}
		
		public ushort Id
		{
			get{return id;}
		}
	
		public MessageId(ushort id)
		{
			this.id = id;
		}

		/// <summary>
		/// No == operator is declared, so compare with Equals; other types fall to ValueType.Equals
		/// and give false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is MessageId)
			{
				return ((MessageId)obj).id == id;
			}
			return base.Equals (obj);
		}
		public override int GetHashCode()
		{
			return id;
		}
		public override string ToString()
		{
			return Convert.ToString(id);
		}
	}
}
