// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): ObscuredInt keeps its value
// XORed with a random key of its own, next to a hidden check copy; a read that finds the two
// disagreeing (memory altered) reports to ObscuredCheatingDetector.
using System;
using UnityEngine;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		[SerializeField] private int currentCryptoKey;
		[SerializeField] private int hiddenValue;
		[SerializeField] private int hiddenCheck;
		[SerializeField] private bool inited;

		private ObscuredInt(int value)
		{
			currentCryptoKey = ObscuredCrypto.NewKey();
			hiddenValue = value ^ currentCryptoKey;
			hiddenCheck = ObscuredCrypto.Check(value, currentCryptoKey);
			inited = true;
		}

		private int InternalDecrypt()
		{
			if (!inited)
				return 0;
			int value = hiddenValue ^ currentCryptoKey;
			if (hiddenCheck != ObscuredCrypto.Check(value, currentCryptoKey))
				ObscuredCheatingDetector.OnCheatingDetected();
			return value;
		}

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.InternalDecrypt(); }
		public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.InternalDecrypt() + 1); }
		public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.InternalDecrypt() - 1); }

		public override string ToString() { return InternalDecrypt().ToString(); }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public bool Equals(ObscuredInt obj) { return InternalDecrypt() == obj.InternalDecrypt(); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
	}
}
