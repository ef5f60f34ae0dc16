/*
 * Wraps a uint cluster number as a value type with equality, XOR, a uint conversion and a Uin
 * conversion that subtracts a fixed 202000000 offset. ExtId adds that offset back, so the two make
 * a round trip.
 */
using System;

namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// Summary description for ClusterId.
	/// </summary>
	public struct ClusterId
	{
		private uint id;
		private static readonly ClusterId empty = new ClusterId(0);

		public static ClusterId Empty
		{
			get{return empty;}
		}
		
		public uint Id
		{
			get{return id;}
		}

		public uint ExtId
		{
			// Example: Uin 202000123 cast to ClusterId gives Id 123, whose ExtId is 202000123
			// again.
			get{return id+202000000;}
		}
		
		public static bool operator == (ClusterId value1, ClusterId value2)
		{
			return ( (value1.Id == value2.Id ) );
		}

        public static bool operator != (ClusterId value1, ClusterId value2)
		{
			return ( (value1.Id != value2.Id ) );
		}

        public static uint operator ^ (ClusterId value1, ClusterId value2)
		{
			return (value1.Id ^ value2.Id);
		}

        public static implicit operator ClusterId(uint value)
        {
            return (new ClusterId(value));
        }

        public static explicit operator ClusterId(Uin value)
        {
            // For a Uin below 202000000, the subtraction wraps to a large Id in the default
            // unchecked context.
            return (new ClusterId(value.Id - 202000000));
        }
		
		public ClusterId(uint id)
		{
			this.id = id;
		}

		public override bool Equals(object obj)
		{
			if(obj is ClusterId)
			{
				return ((ClusterId)obj).id == id;
			}
			// A non-ClusterId argument goes to ValueType.Equals, which gives false for null or
			// another type.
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
