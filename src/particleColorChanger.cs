/*
 * Each frame, in edit mode as well as play mode, applies each entry's gradient as the
 * color-over-lifetime color of every particle system listed in that entry.
 */
using UnityEngine;



[ExecuteInEditMode]
public class particleColorChanger : MonoBehaviour
{

	[System.Serializable]
	public class colorChange
	{
		public string Name;
		public ParticleSystem[] colored_ParticleSystem;
		public Gradient customer_Gradient;
	}
	
	public colorChange[] colorChangeList;
	
    void Update ()
    {
		for(int i=0;i<colorChangeList.Length;i++)
		{
        	for (int j=0;j<colorChangeList[i].colored_ParticleSystem.Length;j++)
    		{
				// The module struct writes through to its particle system, so setting col.color
				// takes effect without assigning col back.
				var col = colorChangeList[i].colored_ParticleSystem[j].colorOverLifetime;
				col.color = colorChangeList[i].customer_Gradient;
			}
		}
    }
}
