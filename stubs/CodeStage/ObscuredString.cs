// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): ObscuredString keeps its text
// XORed with a key stream from a random key of its own, next to a hidden check copy; a read that
// finds the two disagreeing (memory altered) reports to ObscuredCheatingDetector. As in the kit it
// is a class: a null string converts to a null ObscuredString and back.
using System;
using UnityEngine;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		[SerializeField] private int currentCryptoKey;
		[SerializeField] private string hiddenValue;
		[SerializeField] private int hiddenCheck;
		[SerializeField] private bool inited;

		private ObscuredString() { }

		private ObscuredString(string value)
		{
			currentCryptoKey = ObscuredCrypto.NewKey();
			hiddenValue = ObscuredCrypto.EncryptString(value, currentCryptoKey);
			hiddenCheck = ObscuredCrypto.Check(value, currentCryptoKey);
			inited = true;
		}

		private string InternalDecrypt()
		{
			if (!inited)
				return string.Empty;
			string value = ObscuredCrypto.DecryptString(hiddenValue, currentCryptoKey);
			if (hiddenCheck != ObscuredCrypto.Check(value, currentCryptoKey))
				ObscuredCheatingDetector.OnCheatingDetected();
			return value;
		}

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return value == null ? null : value.InternalDecrypt(); }

		public override string ToString() { return InternalDecrypt(); }
		public override bool Equals(object obj) { return Equals(obj as ObscuredString); }
		public bool Equals(ObscuredString obj) { return !ReferenceEquals(obj, null) && InternalDecrypt() == obj.InternalDecrypt(); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
	}
}
