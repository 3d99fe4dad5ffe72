/*
 * Runs the player's first-person view. Each frame it casts a ray through the crosshair, picks the
 * white or red crosshair, applies head shots and body-shot drain to enemies, turns the camera from
 * PlayerPrefs axis values and hides used-up life-bar segments. The fire-button press and release
 * handlers set fireStatus, which Update reads, and every tenth release starts a reload. Start
 * launches timers that show the crosshair after 5.5 seconds and, after 8 seconds, begin a
 * repeating loop that damages the player according to the "intensity" value that Enemy_Status
 * lowers as enemies die.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Gui_Aim : MonoBehaviour 
{
	public Texture2D aimWhite;
	public Texture2D aimRed;
	public GameObject fireButton;
	public GameObject blood;
	public AudioClip fire;
	public AudioClip reload;
	public AudioClip standing;
	public AudioClip hurt;
	public AudioClip dead;
	public GameObject bullet;
	public float aimAdjustment;
	public float yRotaion;
	public float xRotaion;
	public GameObject soldierLives;
	public Text headShoot;
	
	private GameObject firstPerson;
	private AudioSource source;
	/// <summary>
	/// Body collider whose grandparent's Enemy_Status has kill set; the flag is cleared when the
	/// aim moves to another object or to empty sky.
	/// </summary>
	public GameObject currentEnemy;
	private Rect position ;
	private Rect position2 ;
	private Camera cam;
	/// <summary>
	/// flag true shows the white crosshair and false the red one; OnGUI draws neither until
	/// aimVisible sets flag2.
	/// </summary>
	public bool flag;
	public bool fireStatus;
	private GameObject spark;
	public int reloadRoutine;
	public float soldierPower;
	private int headShootCounter;
	public float soldierBarPower ;
	public GameObject soldierLifeBar;
	public GameObject headShootText;
	public bool  flag2;

	Vector3 rayPositionFinal = Vector3.zero;
	// Use this for initialization
	void Start () 
	{
	// Each life-bar segment stands for a sixth of the starting power; with 30 power a segment is
	// 5.
	soldierBarPower = soldierPower/6;
	PlayerPrefs.SetFloat("xaxis", 0);
	
	spark = transform.GetChild(0).transform.GetChild(0).gameObject;
	firstPerson = transform.GetChild(0).gameObject;
	source = transform.GetComponent<AudioSource>();
	cam = GetComponent<Camera>();
	position  = new Rect ((Screen.width - aimWhite.width) / 2, (Screen.height - aimWhite.height) / 2, 0.1f, 0.1f);
	position2 = new Rect ((Screen.width - aimRed.width) / 2, (Screen.height - aimRed.height) / 2, 0.1f, 0.1f);
	source.PlayOneShot(standing);
	StartCoroutine("startfiring");
	StartCoroutine("aimVisible");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The crosshair is centred horizontally, and the free vertical space is divided by
		// aimAdjustment. With a 1080-pixel screen, a 64-pixel texture and aimAdjustment 2, the top
		// edge sits at 508; larger values raise the crosshair.
		position  = new Rect((Screen.width - aimWhite.width) / 2, (Screen.height - aimWhite.height)/aimAdjustment, aimWhite.width, aimWhite.height);
		position2 = new Rect((Screen.width - aimRed.width) / 2, (Screen.height - aimRed.height)/aimAdjustment, aimRed.width, aimRed.height);
		
		RaycastHit hit;
		
		// GUI y runs down from the top, screen y up from the bottom.
		Vector3 rayPosition = new Vector3(position.center.x, Screen.height - position.center.y, 0);
		rayPositionFinal = Camera.main.ScreenToViewportPoint(rayPosition);
        Ray ray = Camera.main.ViewportPointToRay(rayPositionFinal);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity)) 
        {
			// "Enemy" marks a body collider whose Enemy_Status sits two parents up, while enemy1
			// to enemy5 mark colliders that carry Enemy_Status themselves and count as head shots.
			if(hit.collider.gameObject.tag == "Enemy" || hit.collider.gameObject.tag == "enemy1" 
			   || hit.collider.gameObject.tag == "enemy2" || hit.collider.gameObject.tag == "enemy3"
			   || hit.collider.gameObject.tag == "enemy4" || hit.collider.gameObject.tag == "enemy5")

			{
            flag = false;

				// Aim that moves on from an enemy's body stops that enemy's drain.
				if(currentEnemy && currentEnemy != hit.collider.gameObject)
				currentEnemy.gameObject.transform.parent.parent.GetComponent<Enemy_Status>().kill = false;

				if(fireStatus)
				{

					if(hit.collider.gameObject.tag == "enemy1" || hit.collider.gameObject.tag == "enemy2" 
					   || hit.collider.gameObject.tag == "enemy3" || hit.collider.gameObject.tag == "enemy4" 
					   || hit.collider.gameObject.tag == "enemy5"  )
					{
					// Disabling the collider lets later rays pass through, so a held fire button
					// scores this head shot once.
					hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
					hit.collider.gameObject.GetComponent<Enemy_Status>().enemyPower = 0;
					flag = true;
					headShootText.SetActive(true);
					StartCoroutine("headShootTextDeactivate");
					headShootCounter++;
					headShoot.text =  headShootCounter + "";
					PlayerPrefs.SetInt("HeadShootCounter", headShootCounter);
					GameObject objBullet;
					objBullet = (GameObject)Instantiate(bullet, bullet.transform.position, Quaternion.identity);
					objBullet.SetActive(true);
					PlayerPrefs.SetString("LookAtEnemy", hit.collider.gameObject.name);
					
					}

					else if(hit.collider.gameObject.tag == "Enemy")
					{
					currentEnemy = hit.collider.gameObject;
					print(hit.collider.gameObject.name);

					// Setting kill makes Enemy_Status start a draining coroutine each frame until
					// it is cleared.
					currentEnemy.gameObject.transform.parent.parent.GetComponent<Enemy_Status>().kill = true;
					}
				
				}

				else if(!fireStatus)
				{

					if(hit.collider.gameObject.tag == "enemy1" || hit.collider.gameObject.tag == "enemy2" 
					   || hit.collider.gameObject.tag == "enemy3" || hit.collider.gameObject.tag == "enemy4" 
					   || hit.collider.gameObject.tag == "enemy5"  )
					{
						
					}

					else if(hit.collider.gameObject.tag == "Enemy")
					{
					hit.collider.gameObject.transform.parent.parent.GetComponent<Enemy_Status>().kill = false;
					
					
					}
				}

			}

			else
			{
            // Any other object under the crosshair turns it white and ends the drain on the last
            // body aimed at.
            flag = true;

				if(currentEnemy)
				currentEnemy.gameObject.transform.parent.parent.GetComponent<Enemy_Status>().kill = false;

			currentEnemy= null;
			
			
			}
        }

        // Aim on empty sky ends the drain and the red crosshair as aim on any other object does.
        else
        {
            flag = true;

				if(currentEnemy)
				currentEnemy.gameObject.transform.parent.parent.GetComponent<Enemy_Status>().kill = false;

			currentEnemy= null;
        }
		


		{
			// These are quaternion components, not angles. For a pure pitch, x equals
			// sin(angle/2), so the 0.3 limit allows about 35 degrees before the camera snaps back
			// to identity.
			yRotaion = transform.rotation.y;
			xRotaion = transform.rotation.x;
			if( xRotaion < 0.3f && xRotaion > -0.3)
			{
			// An axis value of 1 turns the camera 100 degrees per second; yaxis is negated, so a
			// positive value pitches upward.
			transform.Rotate (-PlayerPrefs.GetFloat("yaxis") * Time.deltaTime * 100.0f, PlayerPrefs.GetFloat("xaxis") * Time.deltaTime * 100.0f, 0.0f );
			}

			else
			{
			transform.rotation = Quaternion.identity;
			}

			// Clearing z removes any roll that combined pitch and yaw rotations build up.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y,0);

		}
	
	// Child 5 hides only at zero, and each lower index hides at a higher threshold, so child 0
	// hides on the first damage. With 30 power and 5-point segments, 18 power hides children 0, 1
	// and 2 (below 30, 25 and 20) and keeps 3, 4 and 5. Hidden segments are never shown again.
	if(soldierPower <= 0)
	soldierLifeBar.transform.GetChild(5).gameObject.SetActive(false);
	
	if(soldierPower < soldierBarPower + soldierBarPower)
	soldierLifeBar.transform.GetChild(4).gameObject.SetActive(false);
	
	if(soldierPower < soldierBarPower + soldierBarPower + soldierBarPower)
	soldierLifeBar.transform.GetChild(3).gameObject.SetActive(false);
	
	if(soldierPower < soldierBarPower + soldierBarPower + soldierBarPower + soldierBarPower)
	soldierLifeBar.transform.GetChild(2).gameObject.SetActive(false);
			
	if(soldierPower < soldierBarPower + soldierBarPower + soldierBarPower + soldierBarPower + soldierBarPower)
	soldierLifeBar.transform.GetChild(1).gameObject.SetActive(false);
	
	if(soldierPower < soldierBarPower + soldierBarPower + soldierBarPower + soldierBarPower + soldierBarPower + soldierBarPower)
	soldierLifeBar.transform.GetChild(0).gameObject.SetActive(false);
	
	}
	
	void OnGUI () 
	{
		if (flag && flag2)
		GUI.DrawTexture(position, aimWhite);

		else if(flag2)
		GUI.DrawTexture(position2, aimRed);

	}
	
	public void OnPointerDownFire () 
	{
	fireStatus = true;
	source.Play();
	firstPerson.GetComponent<Animation>().CrossFade("Z_Multiple_Shot");
	spark.SetActive(true);
	}

	public void OnPointerUpFire()
	{
	fireStatus = false;
	source.Stop();
	reloadRoutine ++;
	
	// reloadRoutine counts releases, and only the tenth one reloads. The fire button then stays
	// hidden for 2.5 seconds until fireButtonEnable resets the count; releases in between just
	// return to Idle.
	if(reloadRoutine == 10)
	{
	firstPerson.GetComponent<Animation>().CrossFade("Reload");	
	source.PlayOneShot(reload);	
	fireButton.SetActive(false);
	StartCoroutine("fireButtonEnable");
	}
	
	else
	firstPerson.GetComponent<Animation>().CrossFade("Idle");
	
	spark.SetActive(false);
	}


	IEnumerator fireButtonEnable()
	{	
		yield return new WaitForSeconds( 2.5f );
		fireButton.SetActive(true);
		reloadRoutine = 0;
	}
	
	IEnumerator muzzleSparkOff()
	{
		// Restarts itself after every wait, so once started it keeps hiding the spark about every
		// 0.011 seconds; muzzleSparkOn does the same for showing it.
		yield return new WaitForSeconds( 0.0111f);
		spark.SetActive(false);
		StartCoroutine("muzzleSparkOff");
	}
	
	IEnumerator muzzleSparkOn()
	{
		yield return new WaitForSeconds( 0.0100f);
		spark.SetActive(true);
		StartCoroutine("muzzleSparkOn");
	}
	
	IEnumerator soldierPowerDec()
	{
		// The int overload of Random.Range excludes its maximum, so the wait is 3 or 4 seconds.
		yield return new WaitForSeconds( Random.Range (3,5));
		int intensity = PlayerPrefs.GetInt("intensity");
		// Damage follows intensity: 3 points at 3 or more, 2 at 2, 1 at 1 and none below 1. Each
		// branch needs power at least equal to its damage, so power stops at zero. With intensity
		// 4 and 2 power left, the 3-point branches fail and the 2-point branch brings power to 0,
		// which ends the game.
		if(intensity >= 5 && soldierPower >= 3)
		{
		soldierPower =  soldierPower -  3;
		blood.SetActive(true);
		StartCoroutine("bloodShadeAway");
		source.PlayOneShot(hurt);
			if(soldierPower <= 0)
			{
			print("Game is over--------------------------------------");
			source.PlayOneShot(dead);
			// "cond" is set to 1 before the GameOver scene loads, as waypoints also does when the
			// soldier is killed there.
			PlayerPrefs.SetInt("cond", 1);
			Application.LoadLevel("GameOver");
			}
		}
		
		else if(intensity >= 4 && soldierPower >= 3)
		{
		soldierPower =  soldierPower - 3;
		blood.SetActive(true);
		StartCoroutine("bloodShadeAway");
		source.PlayOneShot(hurt);
			if(soldierPower <= 0)
			{
			print("Game is over--------------------------------------");
			source.PlayOneShot(dead);
			PlayerPrefs.SetInt("cond", 1);
			Application.LoadLevel("GameOver");
			}
		}
		
		else if(intensity >= 3 && soldierPower >= 3)
		{
		soldierPower =  soldierPower - 3;
		blood.SetActive(true);
		StartCoroutine("bloodShadeAway");
		source.PlayOneShot(hurt);
			if(soldierPower <= 0)
			{
			print("Game is over--------------------------------------");
			source.PlayOneShot(dead);
			PlayerPrefs.SetInt("cond", 1);
			Application.LoadLevel("GameOver");
			}
		}
		
		else if(intensity >= 2 && soldierPower >= 2)
		{
		soldierPower =  soldierPower - 2;
		blood.SetActive(true);
		StartCoroutine("bloodShadeAway");
		source.PlayOneShot(hurt);
			if(soldierPower <= 0)
			{
			print("Game is over--------------------------------------");
			source.PlayOneShot(dead);
			PlayerPrefs.SetInt("cond", 1);
			Application.LoadLevel("GameOver");
			}
		}
		
		else if(intensity >= 1 && soldierPower >= 1)
		{
		soldierPower =  soldierPower - 1;
		blood.SetActive(true);
		StartCoroutine("bloodShadeAway");
		source.PlayOneShot(hurt);
			if(soldierPower <= 0)
			{
			print("Game is over--------------------------------------");
			source.PlayOneShot(dead);
			PlayerPrefs.SetInt("cond", 1);
			Application.LoadLevel("GameOver");
			}
		}
		
		// Restarting itself makes this a loop that lasts for the rest of the scene.
		StartCoroutine("soldierPowerDec");
	}
	
	
	IEnumerator bloodShadeAway()
	{
		yield return new WaitForSeconds( 0.5f);
		blood.SetActive(false);
	}
	
	IEnumerator headShootTextDeactivate()
	{
		yield return new WaitForSeconds( 0.65f);
		headShootText.SetActive(false);
	}
	
	IEnumerator startfiring()
	{
		yield return new WaitForSeconds( 8f);
		StartCoroutine("soldierPowerDec");
	
	}
	
	IEnumerator aimVisible()
	{
		yield return new WaitForSeconds( 5.5f);
		flag2 = true;
	
	}
	
}
