using UnityEngine;

/// <summary>
/// Brings a new enemy of tag enemy1 to enemy5 from its inactive template, at the template's place.
/// </summary>
public class EnemySponner : MonoBehaviour 
{
	public GameObject[] enemies;

	public void SpwanEnemy1 () { Spwan(0); }
	public void SpwanEnemy2 () { Spwan(1); }
	public void SpwanEnemy3 () { Spwan(2); }
	public void SpwanEnemy4 () { Spwan(3); }
	public void SpwanEnemy5 () { Spwan(4); }

	void Spwan (int index)
	{
		GameObject objEnemy;
		objEnemy = (GameObject)Instantiate(enemies[index], enemies[index].transform.position, enemies[index].transform.rotation);
		objEnemy.SetActive(true);
	}
}
