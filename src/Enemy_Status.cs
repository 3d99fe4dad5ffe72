/*
 * Keeps one enemy's remaining power and runs its death once that power reaches zero. Gui_Aim
 * drains power through the kill flag or sets it to zero on a head shot. Update then changes the
 * PlayerPrefs counters, stops movement and collisions, and plays the death animation. It also asks
 * the respawn object's EnemySponner for a replacement of the same tag and destroys the enemy 1.2
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Status : MonoBehaviour 
{
	public int enemyPower;
	public bool kill;
	/// <summary>
	/// Static, so one count is shared by every enemy in the scene.
	/// </summary>
	public static int deadEnemyCounter;	
	public GameObject respawn;

	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// All five tags get the same box size with a different centre; objects with other tags keep
	/// the collider as set up.
	/// </summary>
	void Awake()
	{
		if(this.gameObject.tag == "enemy1")
		{
		this.transform.GetComponent<BoxCollider>().size = new Vector3(0.31f, 0.35f, 0.26f);
		this.transform.GetComponent<BoxCollider>().center = new Vector3(-0.1f, 0.06f, -0.12f);
		}

		if(this.gameObject.tag == "enemy2")
		{
		this.transform.GetComponent<BoxCollider>().size = new Vector3(0.31f, 0.35f, 0.26f);
		this.transform.GetComponent<BoxCollider>().center = new Vector3(0.07f, 0.01f, 0.27f);
		}

		if(this.gameObject.tag == "enemy3")
		{
		this.transform.GetComponent<BoxCollider>().size = new Vector3(0.31f, 0.35f, 0.26f);
		this.transform.GetComponent<BoxCollider>().center = new Vector3(0.06f, 0.06f, 0.31f);
		}

		if(this.gameObject.tag == "enemy4")
		{
		this.transform.GetComponent<BoxCollider>().size = new Vector3(0.31f, 0.35f, 0.26f);
		this.transform.GetComponent<BoxCollider>().center = new Vector3(0.04f, 0.10f, 0.26f);
		}

		if(this.gameObject.tag == "enemy5")
		{
		this.transform.GetComponent<BoxCollider>().size = new Vector3(0.31f, 0.35f, 0.26f);
		this.transform.GetComponent<BoxCollider>().center = new Vector3(0.05f, 0.14f, 0.26f);
		}



	}
	
	// Update is called once per frame
	void Update () 
	{
		// Disabling this component at the end of the block stops Update, so the death steps run
		// once even though power stays at zero.
		if(enemyPower == 0)
		{
			deadEnemyCounter++;
			// A lower intensity makes Gui_Aim's soldierPowerDec deal less damage to the player.
			PlayerPrefs.SetInt("intensity", PlayerPrefs.GetInt("intensity")-1);
			PlayerPrefs.SetInt("deadEnemyCounter", PlayerPrefs.GetInt("deadEnemyCounter")+1);
			transform.GetComponent<waypoints>().enabled = false;
			transform.GetComponent<BoxCollider>().enabled = false;
			transform.GetChild(0).transform.GetChild(0).GetComponent<Animation>().CrossFade("Daying_on_back");
			transform.GetChild(0).transform.GetChild(0).GetChild(2).gameObject.SetActive(false);

			if(gameObject.tag == "enemy5")
			{
			respawn.GetComponent<EnemySponner>().SpwanEnemy5();
			}

			else if(gameObject.tag == "enemy4")
			{
			respawn.GetComponent<EnemySponner>().SpwanEnemy4();
			}

			else if(gameObject.tag == "enemy3")
			{
			respawn.GetComponent<EnemySponner>().SpwanEnemy3();
			}

			else if(gameObject.tag == "enemy2")
			{
			respawn.GetComponent<EnemySponner>().SpwanEnemy2();
			}

			else if(gameObject.tag == "enemy1")
			{
			respawn.GetComponent<EnemySponner>().SpwanEnemy1();
			}

			GetComponent<Enemy_Status>().enabled = false;
			StartCoroutine("DestroyEnemy");
		
		}
		if(kill)
		{
			// A new coroutine starts on each frame that kill is true. Each one takes one point
			// after 0.05 s only while power is above zero, so power stops at exactly zero.
			StartCoroutine("firing");
		}
		else
		{
			StopCoroutine("firing");
		}	
	}

	IEnumerator  firing()
	{	
		yield return new WaitForSeconds( 0.050f );
		if(enemyPower > 0)
		{
			enemyPower--;
			StopCoroutine("firing");
		}
	}

	IEnumerator DestroyEnemy()
	{
	yield return new WaitForSeconds(1.2f);
	Destroy(gameObject);
	}

	void OnCollisionEnter(Collision col)
	{
		Time.timeScale = 1.0f;
	}
}
