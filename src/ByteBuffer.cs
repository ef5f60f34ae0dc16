using System;

namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// A big-endian byte buffer in the manner of java.nio: bytes are written from Offset up to
	/// Limit, then Flip makes the written bytes readable from the start.
	/// </summary>
	public class ByteBuffer
	{
		/// <summary>
		/// Room for the largest datagram.
		/// </summary>
		private const int CAPACITY = 65536;

		private readonly byte[] buffer;
		private int offset;
		private int limit;

		public byte[] Buffer
		{
			get { return this.buffer; }
		}

		public int Offset
		{
			get { return this.offset; }
			set { this.offset = value; }
		}

		public int Limit
		{
			get { return this.limit; }
		}

		public int Size
		{
			get { return this.limit - this.offset; }
		}

		public bool HasRemaining
		{
			get { return this.offset < this.limit; }
		}

		private ByteBuffer(byte[] buffer)
		{
			this.buffer = buffer;
			this.limit = buffer.Length;
		}

		public static ByteBuffer Allocate()
		{
			return new ByteBuffer(new byte[CAPACITY]);
		}

		/// <summary>
		/// A buffer over the given bytes, ready to be read from the first one.
		/// </summary>
		public static ByteBuffer Wrap(byte[] data)
		{
			return new ByteBuffer(data);
		}

		public void Flip()
		{
			this.limit = this.offset;
			this.offset = 0;
		}

		/// <summary>
		/// Moves Offset past count bytes and returns where they start; reading or writing past
		/// Limit throws, so a short packet fails instead of reading stale bytes.
		/// </summary>
		private int Advance(int count)
		{
			int index = this.Check(this.offset, count);
			this.offset += count;
			return index;
		}

		private int Check(int index, int count)
		{
			if (index < 0 || index + count > this.limit)
				throw new IndexOutOfRangeException("buffer underflow.");
			return index;
		}

		public byte Get()
		{
			return this.buffer[this.Advance(1)];
		}

		public byte Get(int index)
		{
			return this.buffer[this.Check(index, 1)];
		}

		public void Get(byte[] dst)
		{
			Array.Copy(this.buffer, this.Advance(dst.Length), dst, 0, dst.Length);
		}

		public ushort GetUShort()
		{
			return this.GetUShort(this.Advance(2));
		}

		public ushort GetUShort(int index)
		{
			this.Check(index, 2);
			return (ushort)((this.buffer[index] << 8) | this.buffer[index + 1]);
		}

		public uint GetUInt()
		{
			int index = this.Advance(4);
			return ((uint)this.GetUShort(index) << 16) | this.GetUShort(index + 2);
		}

		public PacketHeader GetPacketHeader(int index)
		{
			return (PacketHeader)this.Get(index);
		}

		public IMEncoding GetIMEncoding()
		{
			return (IMEncoding)this.GetUShort();
		}

		public void Put(byte b)
		{
			this.buffer[this.Advance(1)] = b;
		}

		public void Put(byte[] src)
		{
			Array.Copy(src, 0, this.buffer, this.Advance(src.Length), src.Length);
		}

		public void PutUShort(ushort value)
		{
			this.PutUShort(this.Advance(2), value);
		}

		public void PutUShort(int index, ushort value)
		{
			this.Check(index, 2);
			this.buffer[index] = (byte)(value >> 8);
			this.buffer[index + 1] = (byte)value;
		}

		public void PutUInt(uint value)
		{
			this.PutUShort((ushort)(value >> 16));
			this.PutUShort((ushort)value);
		}

		public void PutLong(long value)
		{
			this.PutUInt((uint)(value >> 32));
			this.PutUInt((uint)value);
		}

		public void PutClusterCommand(ClusterCommand command)
		{
			this.Put((byte)command);
		}
	}
}
