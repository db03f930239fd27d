// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): the keys and check values
// that the Obscured types use to keep a value hidden in memory.
using System;
using System.Text;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	internal static class ObscuredCrypto
	{
		// A fresh random key for each new value, never 0 (0 would leave the value in the clear).
		public static int NewKey()
		{
			return Random.Shared.Next(1, int.MaxValue);
		}

		// The hidden check copy: a scrambled second form of the value, tied to the key.
		public static int Check(long value, int key)
		{
			unchecked
			{
				ulong h = ((ulong)value ^ 0x9E3779B97F4A7C15UL) * 0xBF58476D1CE4E5B9UL;
				h ^= h >> 31;
				return (int)h ^ (int)(h >> 32) ^ (key << 7 | (int)((uint)key >> 25));
			}
		}

		public static int Check(string value, int key)
		{
			unchecked
			{
				long h = 1469598103934665603L;
				foreach (char c in value)
					h = (h ^ c) * 1099511628211L;
				return Check(h, key);
			}
		}

		// XORs UTF-8 text with a key stream made from the key, as Base64.
		public static string EncryptString(string value, int key)
		{
			byte[] data = Encoding.UTF8.GetBytes(value);
			Xor(data, key);
			return Convert.ToBase64String(data);
		}

		public static string DecryptString(string hidden, int key)
		{
			byte[] data = Convert.FromBase64String(hidden);
			Xor(data, key);
			return Encoding.UTF8.GetString(data);
		}

		public static void Xor(byte[] data, int key)
		{
			unchecked
			{
				uint s = (uint)key;
				for (int i = 0; i < data.Length; i++)
				{
					s ^= s << 13; s ^= s >> 17; s ^= s << 5;
					data[i] ^= (byte)s;
				}
			}
		}
	}
}
