// Stand-in for the video advert service: a call only logs that the advert was asked for.
using UnityEngine;

public class AdMediator
{
	public static void showVideo()
	{
		Engine.log.Add("ad asked: video");
	}
}
