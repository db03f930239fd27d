using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The protocol's encoding between the client and its server: AES (CBC, PKCS7) keyed by a hash of
/// IOHelper.key, with the random IV written before the cipher text, then Base64. EncryptSendContent
/// uses AES-128 keyed by MD5(key); the _E pair uses AES-256 keyed by SHA-256(key). Hashes are
/// lower-case MD5 hex. The game server stand-in uses the same functions.
/// </summary>
public static class IOHelper
{
	/// <summary>
	/// Set by List_Top.Awake from its JsonKey.
	/// </summary>
	public static string key = string.Empty;

	public static string EncryptSendContent(string content)
	{
		return Encrypt(content, MD5.HashData(Encoding.UTF8.GetBytes(key)));
	}

	public static string deCodeContent(string content)
	{
		return Decrypt(content, MD5.HashData(Encoding.UTF8.GetBytes(key)));
	}

	public static string EncryptContent_E(string content)
	{
		return Encrypt(content, SHA256.HashData(Encoding.UTF8.GetBytes(key)));
	}

	public static string deCodeContent_E(string content)
	{
		return Decrypt(content, SHA256.HashData(Encoding.UTF8.GetBytes(key)));
	}

	/// <summary>
	/// 32-character lower-case MD5 hex of the UTF-8 text.
	/// </summary>
	public static string GetMd532(string content)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(content ?? string.Empty))).ToLowerInvariant();
	}

	/// <summary>
	/// The check code of a uid and a password (or device id): MD5(MD5(uid + psw) + key).
	/// </summary>
	public static string GetMdMdCode(string uid, string psw)
	{
		return GetMd532(GetMd532(uid + psw) + key);
	}

	/// <summary>
	/// The check code of the signed-in player. A guest has no password, so the device id stands in.
	/// </summary>
	public static string GetCodeUidPsw()
	{
		string psw = string.IsNullOrEmpty(PlayerSingleton.player_PSW) ? PlayerSingleton.player_DeviceID : PlayerSingleton.player_PSW;
		return GetMdMdCode(PlayerSingleton.player_UID.ToString(), psw);
	}

	static string Encrypt(string content, byte[] aeskey)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = aeskey;
			aes.GenerateIV();
			byte[] plain = Encoding.UTF8.GetBytes(content ?? string.Empty);
			byte[] cipher = aes.EncryptCbc(plain, aes.IV);
			byte[] all = new byte[aes.IV.Length + cipher.Length];
			Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
			Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
			return Convert.ToBase64String(all);
		}
	}

	/// <summary>
	/// An empty reply decodes to itself: callers decode before their empty check.
	/// </summary>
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
			byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(all, 16, all.Length - 16), iv);
			return Encoding.UTF8.GetString(plain);
		}
	}
}
