// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): ObscuredPrefs over
// UnityEngine.PlayerPrefs. As in the kit, each value is kept under an encrypted form of its key
// (the plain key stays free: PlayerSingleton reads a plain PlayerPrefs value under it as an old,
// unencrypted one), and the value is stored encrypted with a checksum. A stored value that fails
// its checksum is an alteration: onAlterationDetected is called (once) and the default is returned.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		private const string CryptoKey = "cc-obscured-prefs";
		private const byte TypeInt = 1;
		private const byte TypeString = 2;

		public static Action onAlterationDetected;
		private static bool alterationReported;

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetString(EncryptKey(key), EncryptValue(key, TypeInt, BitConverter.GetBytes(value)));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			byte[] data = DecryptValue(key, TypeInt);
			return data == null || data.Length != 4 ? defaultValue : BitConverter.ToInt32(data, 0);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(EncryptKey(key), EncryptValue(key, TypeString, Encoding.UTF8.GetBytes(value)));
		}

		public static string GetString(string key, string defaultValue = "")
		{
			byte[] data = DecryptValue(key, TypeString);
			return data == null ? defaultValue : Encoding.UTF8.GetString(data);
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(EncryptKey(key));
		}

		private static string EncryptKey(string key)
		{
			byte[] data = Encoding.UTF8.GetBytes(key);
			Xor(data, CryptoKey);
			return Convert.ToBase64String(data);
		}

		// [type][data...][checksum of key, type and data: 4 bytes], XORed with a stream from the key.
		private static string EncryptValue(string key, byte type, byte[] data)
		{
			byte[] record = new byte[data.Length + 5];
			record[0] = type;
			Buffer.BlockCopy(data, 0, record, 1, data.Length);
			BitConverter.GetBytes(Checksum(key, record, data.Length + 1)).CopyTo(record, data.Length + 1);
			Xor(record, CryptoKey + key);
			return Convert.ToBase64String(record);
		}

		// The data, or null when the key is missing, holds another type, or was altered.
		private static byte[] DecryptValue(string key, byte type)
		{
			string stored = PlayerPrefs.GetString(EncryptKey(key), null);
			if (stored == null)
				return null;
			byte[] record;
			try
			{
				record = Convert.FromBase64String(stored);
			}
			catch (FormatException)
			{
				record = null;
			}
			if (record != null)
				Xor(record, CryptoKey + key);
			if (record == null || record.Length < 5 || BitConverter.ToInt32(record, record.Length - 4) != Checksum(key, record, record.Length - 4))
			{
				SavesAltered();
				return null;
			}
			if (record[0] != type)
				return null;
			byte[] data = new byte[record.Length - 5];
			Buffer.BlockCopy(record, 1, data, 0, data.Length);
			return data;
		}

		private static void SavesAltered()
		{
			if (alterationReported || onAlterationDetected == null)
				return;
			alterationReported = true;
			onAlterationDetected();
		}

		private static int Checksum(string key, byte[] record, int length)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in CryptoKey + key)
					h = (h ^ c) * 16777619;
				for (int i = 0; i < length; i++)
					h = (h ^ record[i]) * 16777619;
				return h;
			}
		}

		private static void Xor(byte[] data, string password)
		{
			byte[] pass = Encoding.UTF8.GetBytes(password);
			for (int i = 0; i < data.Length; i++)
				data[i] ^= (byte)(pass[i % pass.Length] + i * 31);
		}
	}
}
