using UnityEngine;

/// <summary>
/// Holds a crosshair texture only and has no behaviour of its own.
/// </summary>
public class GuiDraw : MonoBehaviour 
{
	public Texture2D aimWhite;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


}
