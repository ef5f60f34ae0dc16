/*
 * Wraps a uint user number as a value type with value equality; Empty and default both hold 0.
 */
using System;

namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// Summary description for Uin.
	/// </summary>
	public struct Uin
	{
		private uint id;
		private static readonly Uin empty = new Uin(0);

        /// <summary>
        /// The implicit conversion lets a Uin stand in for a uint, while building one from a uint
        /// needs an explicit cast, as FriendStatus.ReadBean does.
        /// </summary>
        public static implicit operator uint(Uin value)
        {
            return (value.Id);
        }

        public static explicit operator Uin(uint value)
        {
            return (new Uin(value));
        }


		public static Uin Empty
		{
			get{return empty;}
		}
		
		public uint Id
		{
			get{return id;}
		}
		
		public Uin(uint id)
		{
			this.id = id;
		}

		public override bool Equals(object obj)
		{
			if(obj is Uin)
			{
				return ((Uin)obj).id == id;
			}
			return base.Equals (obj);
		}
		public override int GetHashCode()
		{
			return (int)id;
		}
		public override string ToString()
		{
			return Convert.ToString(id);
		}
	}
}
