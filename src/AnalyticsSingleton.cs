/*
 * Reports a finished battle to Unity Analytics as the hero id plus 1 for a win or 0 for a loss.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;



public class AnalyticsSingleton {

	public static void TrackCustomEvent_BattleOver(bool win)
	{
		Analytics.CustomEvent("battleOverT3", new Dictionary<string, object>
			{
				{ "heroid", (int)PUNSingleton.ObtakingHero },
				{ "battleresult", win?1:0 },
			});
	}

}
