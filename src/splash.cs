/*
 * spla switches to the MainMenu scene by name, so that scene must be listed in the build settings.
 */
using UnityEngine;

public class splash : MonoBehaviour {

	public void spla()
	{
		Application.LoadLevel("MainMenu");
	}
}
