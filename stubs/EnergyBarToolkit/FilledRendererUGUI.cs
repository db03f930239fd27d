// Stand-in for Energy Bar Toolkit (not served on NuGet): FilledRendererUGUI, the bar's filled
// image renderer; the files only hold a reference to it.
using UnityEngine;

namespace EnergyBarToolkit
{
	public class FilledRendererUGUI : MonoBehaviour
	{
	}
}
