/*
 * On start, calls AddsCalling.SplasAds and sets the stored gamepaused and gameplay flags to 0;
 * spla then loads MainMenu.
 */
using UnityEngine;

public class loadingL : MonoBehaviour {
	void Start()
	{
		AddsCalling.SplasAds ();

		PlayerPrefs.SetInt("gamepaused",0);
		PlayerPrefs.SetInt("gameplay",0);
	}

	public void spla()
	{
		Application.LoadLevel ("MainMenu");
	}
}
