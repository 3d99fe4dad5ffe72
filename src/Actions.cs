using UnityEngine;

/// <summary>
/// The soldier's moves, set as parameters of the Animator beside it. The C2 moves are the same
/// moves with the pistol.
/// </summary>
public class Actions : MonoBehaviour 
{
	public bool recoil;

	public void Run () { Move(true, false, false); }
	public void RunBack () { Move(false, true, false); }
	public void Stay () { Move(false, false, false); }
	public void C2Run () { Move(true, false, true); }
	public void C2BackRun () { Move(false, true, true); }
	public void C2Stay () { Move(false, false, true); }
	public void C2Fire () { GetComponent<Animator>().SetBool("Fire", true); }
	public void C2Fire_Release () { GetComponent<Animator>().SetBool("Fire", false); }
	public void Attack () { GetComponent<Animator>().SetTrigger("Attack"); }
	public void Damage () { GetComponent<Animator>().SetTrigger("Damage"); }
	public void Death () { GetComponent<Animator>().SetTrigger("Death"); }

	void Move (bool forward, bool back, bool pistol)
	{
		Animator animator = GetComponent<Animator>();
		animator.SetBool("Forward", forward);
		animator.SetBool("Back", back);
		animator.SetBool("Pistol", pistol);
	}
}
