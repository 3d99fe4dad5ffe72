// Stand-in for the splash advert service: a call only logs that the advert was asked for.
using UnityEngine;

public class AddsCalling
{
	public static void SplasAds()
	{
		Engine.log.Add("ad asked: splash");
	}
}
