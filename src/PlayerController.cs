using UnityEngine;

/// <summary>
/// Holds the soldier's arsenal and shows one of its weapons by name.
/// </summary>
public class PlayerController : MonoBehaviour 
{
	public GameObject[] arsenal;

	public void SetArsenal (string name)
	{
		foreach (GameObject weapon in arsenal)
			weapon.SetActive(weapon.name == name);
	}
}
