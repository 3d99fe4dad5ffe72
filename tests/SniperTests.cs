/*
 * Runs the sniper scene frame by frame with Engine.Run, pressing and releasing fire through
 * Gui_Aim and turning the view through the "xaxis" and "yaxis" PlayerPrefs. It then checks
 * crosshair draws, enemy power, head-shot scoring, reloading and the player's life. Each test
 * builds the scene with Scenes.Sniper first, and TheDrainFollowsTheAim builds it again for each
 * case. An axis value stays in PlayerPrefs until it is set back, so every turn ends by setting the
 * axis to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SniperTests
{
	static GameObject Find(string name) { return Engine.Find(name); }
	/// <summary>
	/// The property looks the camera up on every use, so it always returns the SniperCamera of the
	/// scene Scenes.Sniper built last.
	/// </summary>
	static Gui_Aim Aim { get { return Find("SniperCamera").GetComponent<Gui_Aim>(); } }

	static void Fire(float seconds)
	{
		Aim.OnPointerDownFire();
		Engine.Run(seconds);
		Aim.OnPointerUpFire();
	}

	// Looks down from Enemy1's head to its body.
	static Enemy_Status AimAtBody()
	{
		Scenes.Sniper();
		Engine.Run(0.02f);
		// The tilt is left on for 0.3 s and then set back to 0. Otherwise the view would keep
		// turning in later frames.
		PlayerPrefs.SetFloat("yaxis", -0.1f);
		Engine.Run(0.3f);
		PlayerPrefs.SetFloat("yaxis", 0);
		return Find("Enemy1").GetComponent<Enemy_Status>();
	}

	[Fact]
	public void CrosshairShowsLateAndTurnsRedOnEnemies()
	{
		Scenes.Sniper();
		Engine.Run(5.4f);
		Assert.Empty(Engine.drawn);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "aimRed at (928, 508)" }, Engine.drawn);
		// A shot at the starting aim is a head shot, and HeadShotKillsAndRespawns checks that it
		// disables Enemy1's BoxCollider. Physics.Raycast skips disabled colliders, so the
		// crosshair turns white at the same point.
		Fire(0.02f);
		Engine.Run(0.02f);
		Assert.Equal(new[] { "aimWhite at (928, 508)" }, Engine.drawn);
		// The assertion ties 0.5 of x axis for 0.9 s to 45 degrees of yaw. At that bearing another
		// enemy is under the crosshair, so the crosshair is red again.
		PlayerPrefs.SetFloat("xaxis", 0.5f);
		Engine.Run(0.9f);
		PlayerPrefs.SetFloat("xaxis", 0);
		Engine.Run(0.02f);
		Assert.Equal(45, Find("SniperCamera").transform.eulerAngles.y, 1);
		Assert.Equal(new[] { "aimRed at (928, 508)" }, Engine.drawn);
	}

	[Fact]
	public void HeadShotKillsAndRespawns()
	{
		Scenes.Sniper();
		PlayerPrefs.SetInt("intensity", 5);
		// deadEnemyCounter is static, so the test compares against the value read here rather than
		// against a fixed number.
		int dead = Enemy_Status.deadEnemyCounter;
		Engine.Run(6);
		Fire(0.1f);
		GameObject enemy = Find("Enemy1");
		Assert.True(Find("HeadShootText").activeSelf && Find("HeadShootText").GetComponent<Text>().text == "1");
		Assert.Equal(1, PlayerPrefs.GetInt("HeadShootCounter"));
		Assert.Equal(dead + 1, Enemy_Status.deadEnemyCounter);
		Assert.Equal(4, PlayerPrefs.GetInt("intensity"));
		Assert.Equal(1, PlayerPrefs.GetInt("deadEnemyCounter"));
		Assert.False(enemy.GetComponent<BoxCollider>().enabled);
		Assert.True(enemy.transform.GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Daying_on_back"));
		Assert.True(Find("Template1(Clone)").activeInHierarchy && Find("Template1(Clone)").tag == "enemy1");
		Engine.Run(1.2f);
		Assert.Null(Find("Enemy1"));
	}

	[Fact]
	public void HeldFireOnTheBodyDrainsPower()
	{
		Enemy_Status enemy = AimAtBody();
		Fire(0.3f);
		int left = enemy.enemyPower;
		Assert.InRange(left, 1, 8);
		Engine.Run(0.3f);
		Assert.Equal(left, enemy.enemyPower);
		Fire(1);
		Assert.Equal(0, enemy.enemyPower);
	}

	// Fire held on the body while the view turns, released later: what the enemy lost after the turn.
	static int DrainAfterTurning(Enemy_Status enemy, float xaxis)
	{
		// The power is read after the turn and used as the baseline. The returned loss therefore
		// counts only the 0.3 s held at the new aim and the 0.3 s after release.
		Aim.OnPointerDownFire();
		Engine.Run(0.1f);
		PlayerPrefs.SetFloat("xaxis", xaxis);
		Engine.Run(0.2f);
		PlayerPrefs.SetFloat("xaxis", 0);
		int left = enemy.enemyPower;
		Engine.Run(0.3f);
		Aim.OnPointerUpFire();
		Engine.Run(0.3f);
		return left - enemy.enemyPower;
	}

	[Fact]
	public void TheDrainFollowsTheAim()
	{
		// Held fire turned from Enemy1's body to the sky and released there.
		Assert.Equal(0, DrainAfterTurning(AimAtBody(), 1));
		Assert.True(Aim.flag);
		// Held fire turned straight onto Enemy2's body, set beside Enemy1's.
		Enemy_Status enemy = AimAtBody();
		// DrainAfterTurning measures only Enemy1. A result of 0, with Enemy2 between 1 and 8,
		// shows that the drain followed the aim to the new target.
		Find("Enemy2").transform.position = new Vector3(0.65f, 1, 20);
		Assert.Equal(0, DrainAfterTurning(enemy, 0.1f));
		Assert.InRange(Find("Enemy2").GetComponent<Enemy_Status>().enemyPower, 1, 8);
		// A crosshair set below the centre aims below it, at Enemy1's body.
		Scenes.Sniper();
		Aim.aimAdjustment = 1.8f;
		Engine.Run(0.02f);
		Fire(0.3f);
		Assert.InRange(Find("Enemy1").GetComponent<Enemy_Status>().enemyPower, 1, 8);
	}

	[Fact]
	public void HealthBarShrinksWithPowerAndGoesAtZero()
	{
		Enemy_Status enemy = AimAtBody();
		Transform bar = enemy.transform.GetChild(1);
		// Power 7 gives a scale of exactly 1. At power 0 the bar's object is destroyed, which the
		// == null check reports.
		enemy.enemyPower = 7;
		Engine.Run(0.02f);
		Assert.Equal(1, bar.localScale.x);
		enemy.enemyPower = 6;
		Engine.Run(0.02f);
		Assert.Equal(1.059695f, bar.localScale.x);
		enemy.enemyPower = 3;
		Engine.Run(0.02f);
		Assert.Equal(0.3532486f, bar.localScale.x);
		enemy.enemyPower = 0;
		Engine.Run(0.02f);
		Assert.True(bar == null);
	}

	[Fact]
	public void TenthReleaseReloads()
	{
		Scenes.Sniper();
		Engine.Run(0.02f);
		Animation hands = Find("FirstPerson").GetComponent<Animation>();
		for (int shot = 0; shot < 9; shot++)
			Aim.OnPointerUpFire();
		Assert.True(hands.IsPlaying("Idle") && Find("FireButton").activeSelf);
		Aim.OnPointerUpFire();
		Assert.True(hands.IsPlaying("Reload") && !Find("FireButton").activeSelf);
		Engine.Run(2.5f);
		Assert.True(Find("FireButton").activeSelf && Aim.reloadRoutine == 0);
	}

	[Fact]
	public void LifeIsLostOverTimeUntilTheGameIsOver()
	{
		Scenes.Sniper();
		PlayerPrefs.SetInt("intensity", 5);
		Engine.Run(8);
		Assert.Equal(60, Aim.soldierPower);
		// The loop steps single frames, at most 250 of them (5 s), and stops at the first hit.
		// That hit must take exactly 3 power and show Blood.
		for (int frame = 0; frame < 250 && Aim.soldierPower == 60; frame++)
			Engine.Run(0.02f);
		Assert.True(Aim.soldierPower == 57 && Find("Blood").activeSelf);
		Engine.Run(0.02f);
		Assert.True(!Find("SoldierLifeBar").transform.GetChild(0).gameObject.activeSelf);
		Aim.soldierPower = 3;
		Engine.Run(4.1f);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Assert.False(Find("SoldierLifeBar").transform.GetChild(5).gameObject.activeSelf);
	}
}
