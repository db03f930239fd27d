// Stand-in for the game server: the protocol's encoding, the same as the client's src/IOHelper.cs
// (copied from there, since this is a separate program): AES-CBC with the random IV before the cipher
// text, then Base64; Enc/Dec ("EncryptSendContent"/"deCodeContent") key AES-128 with MD5(key), EncE/DecE
// ("_E") key AES-256 with SHA-256(key); hashes are lower-case MD5 hex.
using System;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	public static class Codec
	{
		/// <summary>The client's IOHelper.key (List_Top.JsonKey).</summary>
		public static string key = string.Empty;

		public static string Enc(string content) { return Encrypt(content, MD5.HashData(Encoding.UTF8.GetBytes(key))); }
		public static string Dec(string content) { return Decrypt(content, MD5.HashData(Encoding.UTF8.GetBytes(key))); }
		public static string EncE(string content) { return Encrypt(content, SHA256.HashData(Encoding.UTF8.GetBytes(key))); }
		public static string DecE(string content) { return Decrypt(content, SHA256.HashData(Encoding.UTF8.GetBytes(key))); }

		public static string Md5(string content)
		{
			return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(content ?? string.Empty))).ToLowerInvariant();
		}

		/// <summary>IOHelper.GetMdMdCode: MD5(MD5(uid + psw) + key).</summary>
		public static string MdMd(string uid, string psw) { return Md5(Md5(uid + psw) + key); }

		static string Encrypt(string content, byte[] aeskey)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = aeskey;
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(content ?? string.Empty), aes.IV);
				byte[] all = new byte[aes.IV.Length + cipher.Length];
				Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
				Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
				return Convert.ToBase64String(all);
			}
		}

		static string Decrypt(string content, byte[] aeskey)
		{
			if (string.IsNullOrEmpty(content))
				return content;
			byte[] all = Convert.FromBase64String(content);
			using (Aes aes = Aes.Create())
			{
				aes.Key = aeskey;
				byte[] iv = new byte[16];
				Buffer.BlockCopy(all, 0, iv, 0, 16);
				return Encoding.UTF8.GetString(aes.DecryptCbc(new ReadOnlySpan<byte>(all, 16, all.Length - 16), iv));
			}
		}
	}
}
