// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): ObscuredFloat keeps the bits
// of its value XORed with a random key of its own, next to a hidden check copy; a read that finds
// the two disagreeing (memory altered) reports to ObscuredCheatingDetector.
using System;
using UnityEngine;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		[SerializeField] private int currentCryptoKey;
		[SerializeField] private int hiddenValue;
		[SerializeField] private int hiddenCheck;
		[SerializeField] private bool inited;

		private ObscuredFloat(float value)
		{
			int bits = BitConverter.SingleToInt32Bits(value);
			currentCryptoKey = ObscuredCrypto.NewKey();
			hiddenValue = bits ^ currentCryptoKey;
			hiddenCheck = ObscuredCrypto.Check(bits, currentCryptoKey);
			inited = true;
		}

		private float InternalDecrypt()
		{
			if (!inited)
				return 0f;
			int bits = hiddenValue ^ currentCryptoKey;
			if (hiddenCheck != ObscuredCrypto.Check(bits, currentCryptoKey))
				ObscuredCheatingDetector.OnCheatingDetected();
			return BitConverter.Int32BitsToSingle(bits);
		}

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.InternalDecrypt(); }
		public static ObscuredFloat operator ++(ObscuredFloat input) { return new ObscuredFloat(input.InternalDecrypt() + 1f); }
		public static ObscuredFloat operator --(ObscuredFloat input) { return new ObscuredFloat(input.InternalDecrypt() - 1f); }

		public override string ToString() { return InternalDecrypt().ToString(); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public bool Equals(ObscuredFloat obj) { return InternalDecrypt().Equals(obj.InternalDecrypt()); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
	}
}
