// Stand-in for the ConsoliAds ad SDK: prints the ad it would show and never grants a reward.
using System;

public class ConsoliAds
{
	public static ConsoliAds Instance { get; } = new ConsoliAds ();

	public void ShowInterstitial (int sceneIndex)
	{
		Console.WriteLine ("ad: interstitial " + sceneIndex);
	}

	public void ShowRewardedVideo (int sceneIndex)
	{
		Console.WriteLine ("ad: rewarded video " + sceneIndex);
	}
}
