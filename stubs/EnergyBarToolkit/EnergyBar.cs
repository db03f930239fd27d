// Stand-in for Energy Bar Toolkit (not served on NuGet): EnergyBar holds its current and maximum
// value; there is no drawing.
using UnityEngine;

namespace EnergyBarToolkit
{
	public class EnergyBar : MonoBehaviour
	{
		public int valueCurrent = 50;
		public int valueMin = 0;
		public int valueMax = 100;

		public void SetValueCurrent(int valueCurrent)
		{
			this.valueCurrent = Mathf.Clamp(valueCurrent, valueMin, valueMax);
		}

		public void SetValueMax(int valueMax)
		{
			this.valueMax = valueMax;
			valueCurrent = Mathf.Clamp(valueCurrent, valueMin, valueMax);
		}
	}
}
