/*
 * Shows an enemy's health bar that turns each frame to face the main camera. It shrinks its x
 * scale as its parent's Enemy_Status power falls to two thirds and then one third of the starting
 * value, and it removes itself at zero.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour 
{
	public GameObject cam;
	public float enemyPowerBar;
	public float tempPower;
	// Use this for initialization
	void Start () 
	{
		cam = Camera.main.gameObject;
		enemyPowerBar = transform.parent.GetComponent<Enemy_Status>().enemyPower;
		tempPower = enemyPowerBar/3;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.LookAt(cam.gameObject.transform);
		enemyPowerBar = transform.parent.GetComponent<Enemy_Status>().enemyPower;
		
		// With 6 starting power the bar shrinks at 4 and again at 2; at 2 both tests pass, and the
		// later, smaller scale wins.
		if(enemyPowerBar <= tempPower + tempPower)
		{
			transform.localScale = new Vector3(1.059695f,3.198679f,3.198679f);
			print ("scale is shrink 1");
		}

		if(enemyPowerBar <= tempPower)
		{
			transform.localScale = new Vector3(0.3532486f,3.198679f,3.198679f);
			print ("scale is shrink 2");
		}
		if(enemyPowerBar <= 0 || transform.parent.GetComponent<Enemy_Status>().enemyPower <= 0)
		{
		Destroy (gameObject);
		print ("bar is destroyed");
		}
	}
}
