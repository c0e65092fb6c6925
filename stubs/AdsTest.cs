// A stand-in for the ad service: it shows no ad, it only logs and counts that an interstitial was asked for.
using UnityEngine;

public static class AdsTest
{
	public static int interstitialsAsked;

	public static void ShowLeadboltIntertestial ()
	{
		interstitialsAsked++;
		Debug.Log ("Ad service stand-in: an interstitial was asked for");
	}
}
