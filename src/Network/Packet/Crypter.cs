using System;

namespace Jallevex.QQ.QQCore.Network.Packet
{
	/// <summary>
	/// The protocol's cipher: 16-round TEA over 8-byte blocks in a chained mode. The plain text is
	/// preceded by a byte holding the padding count in its low 3 bits, that many random bytes and
	/// two more, and followed by seven zero bytes, so the whole is a multiple of 8. Each block is
	/// XOR-ed with the previous cipher block before encryption, and its result with the previous
	/// block's input after.
	/// </summary>
	public sealed class Crypter
	{
		private const uint DELTA = 0x9E3779B9;
		private const int ROUNDS = 16;

		private static readonly Random random = new Random();

		private Crypter()
		{
		}

		public static byte[] Encrypt(byte[] plain, byte[] key)
		{
			int padding = (8 - (plain.Length + 10) % 8) % 8;
			byte[] data = new byte[1 + padding + 2 + plain.Length + 7];
			lock (random)
				random.NextBytes(data);
			data[0] = (byte)((data[0] & 0xF8) | padding);
			Array.Copy(plain, 0, data, 3 + padding, plain.Length);
			Array.Clear(data, data.Length - 7, 7);

			byte[] result = new byte[data.Length];
			byte[] previousCipher = new byte[8];
			byte[] previousInput = new byte[8];
			for (int i = 0; i < data.Length; i += 8)
			{
				byte[] input = new byte[8];
				for (int j = 0; j < 8; j++)
					input[j] = (byte)(data[i + j] ^ previousCipher[j]);
				byte[] block = Cipher(input, key, true);
				for (int j = 0; j < 8; j++)
					result[i + j] = (byte)(block[j] ^ previousInput[j]);
				Array.Copy(result, i, previousCipher, 0, 8);
				previousInput = input;
			}
			return result;
		}

		/// <summary>
		/// Returns null when the data is not a whole number of blocks, or the padding count or the
		/// seven trailing zeros do not check out, which is what a wrong key gives.
		/// </summary>
		public static byte[] Decrypt(byte[] cipher, byte[] key)
		{
			if (cipher == null || key == null || cipher.Length < 16 || cipher.Length % 8 != 0)
				return null;

			byte[] data = new byte[cipher.Length];
			byte[] previousCipher = new byte[8];
			byte[] previousInput = new byte[8];
			for (int i = 0; i < cipher.Length; i += 8)
			{
				byte[] block = new byte[8];
				for (int j = 0; j < 8; j++)
					block[j] = (byte)(cipher[i + j] ^ previousInput[j]);
				byte[] input = Cipher(block, key, false);
				for (int j = 0; j < 8; j++)
					data[i + j] = (byte)(input[j] ^ previousCipher[j]);
				Array.Copy(cipher, i, previousCipher, 0, 8);
				previousInput = input;
			}

			int start = 3 + (data[0] & 7);
			int length = data.Length - start - 7;
			if (length < 0)
				return null;
			for (int i = data.Length - 7; i < data.Length; i++)
				if (data[i] != 0)
					return null;

			byte[] plain = new byte[length];
			Array.Copy(data, start, plain, 0, length);
			return plain;
		}

		/// <summary>
		/// One TEA block with a 16-byte key, both read as big-endian words.
		/// </summary>
		private static byte[] Cipher(byte[] block, byte[] key, bool encrypt)
		{
			ByteBuffer words = ByteBuffer.Wrap(block), keys = ByteBuffer.Wrap(key);
			uint y = words.GetUInt(), z = words.GetUInt();
			uint a = keys.GetUInt(), b = keys.GetUInt(), c = keys.GetUInt(), d = keys.GetUInt();
			uint sum = encrypt ? 0 : unchecked(DELTA * ROUNDS);
			for (int i = 0; i < ROUNDS; i++)
			{
				unchecked
				{
					if (encrypt)
					{
						sum += DELTA;
						y += ((z << 4) + a) ^ (z + sum) ^ ((z >> 5) + b);
						z += ((y << 4) + c) ^ (y + sum) ^ ((y >> 5) + d);
					}
					else
					{
						z -= ((y << 4) + c) ^ (y + sum) ^ ((y >> 5) + d);
						y -= ((z << 4) + a) ^ (z + sum) ^ ((z >> 5) + b);
						sum -= DELTA;
					}
				}
			}
			ByteBuffer result = ByteBuffer.Wrap(new byte[8]);
			result.PutUInt(y);
			result.PutUInt(z);
			return result.Buffer;
		}
	}
}
