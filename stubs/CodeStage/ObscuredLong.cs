// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): ObscuredLong keeps its value
// XORed with a random key of its own, next to a hidden check copy; a read that finds the two
// disagreeing (memory altered) reports to ObscuredCheatingDetector.
using System;
using UnityEngine;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>
	{
		[SerializeField] private long currentCryptoKey;
		[SerializeField] private long hiddenValue;
		[SerializeField] private int hiddenCheck;
		[SerializeField] private bool inited;

		private ObscuredLong(long value)
		{
			currentCryptoKey = (long)ObscuredCrypto.NewKey() << 32 | (uint)ObscuredCrypto.NewKey();
			hiddenValue = value ^ currentCryptoKey;
			hiddenCheck = ObscuredCrypto.Check(value, (int)currentCryptoKey);
			inited = true;
		}

		private long InternalDecrypt()
		{
			if (!inited)
				return 0;
			long value = hiddenValue ^ currentCryptoKey;
			if (hiddenCheck != ObscuredCrypto.Check(value, (int)currentCryptoKey))
				ObscuredCheatingDetector.OnCheatingDetected();
			return value;
		}

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return value.InternalDecrypt(); }
		public static ObscuredLong operator ++(ObscuredLong input) { return new ObscuredLong(input.InternalDecrypt() + 1); }
		public static ObscuredLong operator --(ObscuredLong input) { return new ObscuredLong(input.InternalDecrypt() - 1); }

		public override string ToString() { return InternalDecrypt().ToString(); }
		public override bool Equals(object obj) { return obj is ObscuredLong && Equals((ObscuredLong)obj); }
		public bool Equals(ObscuredLong obj) { return InternalDecrypt() == obj.InternalDecrypt(); }
		public override int GetHashCode() { return InternalDecrypt().GetHashCode(); }
	}
}
