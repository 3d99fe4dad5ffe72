using UnityEngine;

/// <summary>
/// Holds an AnimationState field only and has no behaviour of its own.
/// </summary>
public class Senuch : MonoBehaviour 
{
public AnimationState anims;

	// Use this for initialization
	void Awake()
	{
	}
}
