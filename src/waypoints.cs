/*
 * Moves one enemy forward every frame at speed and sets which way it faces: toward the current
 * child of waypoint while patroling, otherwise toward soliderEnemy, halting once fight is set.
 * Trigger contacts tagged waypoints advance the patrol index, and meeting the object named
 * ContractKiller switches a convict to chasing it. Public methods set Animator parameters and wear
 * down SoldierControl's soldierPower, loading GameOver after the soldier dies. When its own
 * enemyPower reaches zero, the enemy scores, hides its parts and is destroyed 10 seconds later.
 */
using UnityEngine;
using System.Collections;

public class waypoints : MonoBehaviour 
{
	public float speed = 0.08f;
	public Transform waypoint;
	public int i;
	/// <summary>
	/// Static and shared by all enemies, so Mission shows its canvas child at most three times
	/// across every enemy.
	/// </summary>
	public static int counter;
	public GameObject canvas;
	public float enemyPower = 5;
	public Animator anima;
	private int count;
	public bool patroling;
	public bool fight;
	public Transform soliderEnemy;
	public bool isConvict;
	
	bool flag = true;
	public bool conditionField;
	
	// Use this for initialization
	void Awake () 
 	{
		anima = transform.GetComponent<Animator>();
	}
	
	void Start () 
 	{
		conditionField = true;
		i = 0;
	}
	
	// Update is called once per frame
	void Update () 
 	{
		 transform.Translate(Vector3.forward * Time.deltaTime * speed);
		 
		 if(patroling)
		 {
		 // Turns at most 2 radians per second toward the waypoint; the large magnitude limit
		 // leaves the length of the direction unconstrained.
		 float step = 2 * Time.deltaTime;
		 Vector3 targetDir = waypoint.GetChild(i).position - transform.position;		 
		 Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 1000);
		 transform.rotation = Quaternion.LookRotation(newDir);
		 }

		 else if(!fight && !patroling)
		 transform.LookAt(soliderEnemy);

		 else if(fight)
		 {
	   	 transform.LookAt(soliderEnemy);
		 speed = 0;
		 }
		
		if(enemyPower <= 0)
		{
			if(isConvict)
			{
			PlayerPrefs.SetFloat("Score", PlayerPrefs.GetFloat("Score")+100);
			PlayerPrefs.SetFloat("DeadEnemies", PlayerPrefs.GetFloat("DeadEnemies")+1);
			Mission();
			}

		print("Eneny is dead");
		StartCoroutine("WaitAndDestroyEnemy");
		transform.GetComponent<Rigidbody>().useGravity = false;
		transform.GetComponent<Animator>().enabled = false;
		transform.GetChild(0).gameObject.SetActive(false);
		transform.GetChild(1).gameObject.SetActive(false);
		transform.GetChild(2).gameObject.SetActive(false);
		transform.GetChild(3).gameObject.SetActive(true);
		// Disabling this component stops Update, so the death steps run once, while the destroy
		// coroutine already started keeps running.
		GetComponent<waypoints>().enabled = false;
		transform.GetChild(4).gameObject.SetActive(false);
		}
	
		
		
		if(isConvict && enemyPower > 0)
		{
		transform.GetChild(4).gameObject.SetActive(true);
		transform.GetChild(5).gameObject.SetActive(true);
		}

	}
	
	void OnTriggerEnter(Collider col) 
	{
	
	// conditionField turns false once this enemy has killed the soldier, so after that a convict
	// stops re-targeting ContractKiller.
	if(col.gameObject.name == "ContractKiller" && isConvict && conditionField)
	{
	patroling = false;
	soliderEnemy = col.gameObject.transform;
	print("ContractKiller");
	}
	
	else if(col.gameObject.tag == "waypoints")
	{	
		i++;
		// With four waypoint children, i runs 0, 1, 2, 3 and wraps back to 0 on the fourth
		// trigger.
		if(waypoint.childCount == i)
		{
			i = 0;
		}
	}
	}

	public void WalkToFight()
	{
	anima.SetFloat("Fight", 1);
	}

	public void FightToWalk()
	{
	anima.SetFloat("Fight", 0);
    StartCoroutine("WaitAndWalk");
	}

	public void KickToPunch()
	{
	anima.SetInteger("Damage", 1);
	}
	
	public void PunchToKick()
	{
	anima.SetInteger("Damage", 0);
	}
	
	public void Dead()
	{
	anima.SetInteger("Damage", 0);
	anima.SetFloat("Fight", 0);
	anima.SetBool("Dead", true);
	}
	
	public void DeadStop()
	{
	anima.SetBool("Dead", false);
	}
	
	public void BulletHit()
	{
	anima.SetTrigger("Bullet Hit");
	}
	
	public void KicingPunchingSoldier()
	{
		if(soliderEnemy.GetComponent<SoldierControl>().mode)
		{
		// Each call takes one point while power is above zero. The call that finds exactly zero
		// plays the soldier's death and sends this enemy back to patroling. Because conditionField
		// then blocks both branches, this happens only once.
		if(soliderEnemy.GetComponent<SoldierControl>().soldierPower > 0 && conditionField)
		{
		soliderEnemy.GetComponent<SoldierControl>().soldierPower--;
		soliderEnemy.GetComponent<Actions>().Damage();
		}
		
		else if(soliderEnemy.GetComponent<SoldierControl>().soldierPower == 0 && conditionField)
		{
		soliderEnemy.GetComponent<SoldierControl>().action.Death();
		StartCoroutine("WaitAndLoadGameOver");
		conditionField = false;
		patroling = true;
		}
		}
	
	}
	
	IEnumerator WaitAndWalk()
	{
	yield return new WaitForSeconds( 1.0f );
	speed = 1.35f;
	}
	

	IEnumerator WaitAndDestroyEnemy()
	{
	yield return new WaitForSeconds( 10.0f );
	PlayerPrefs.SetString("DestroyedPersonIs", transform.name);
	Destroy(gameObject);
	}
	
	IEnumerator WaitAndLoadGameOver()
	{
	yield return new WaitForSeconds(2.0f);
	PlayerPrefs.SetInt("cond", 1);
	Application.LoadLevel("GameOver");
	}
	
	public void Mission()
	{
	if(counter  < 3)
	{
	canvas.transform.GetChild(6).gameObject.SetActive(false);
	// Turning the child off and on again restarts it even if it was already shown.
	canvas.transform.GetChild(6).gameObject.SetActive(true);
	counter++;
	}
	}
}
