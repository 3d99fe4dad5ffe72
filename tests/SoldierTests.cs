/*
 * Runs the soldier scene frame by frame. Movement comes from the "xaxis" and "yaxis" PlayerPrefs,
 * SoldierControl methods are called as the buttons would call them, and positions are set directly
 * so the next frame finds contacts with people, the car or the health jacket. The checks read
 * Animator bools, the shown children of Canvas and LivesBar, the active cameras, scores in
 * PlayerPrefs and the level Application reports as loaded. Every test except the first builds the
 * scene with Scenes.Soldier; the first uses Scenes.Loading.
 */
using UnityEngine;
using Xunit;

// The scene is the stand-in engine's one scene, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SoldierTests
{
	static GameObject Find(string name) { return Engine.Find(name); }
	/// <summary>
	/// Shown reads the child's own activeSelf flag, so it reports that flag even when a parent is
	/// hidden.
	/// </summary>
	static bool Shown(string name, int child) { return Find(name).transform.GetChild(child).gameObject.activeSelf; }
	static Animator Animator { get { return Find("ContractKiller").GetComponent<Animator>(); } }
	static SoldierControl Control { get { return Find("ContractKiller").GetComponent<SoldierControl>(); } }

	/// <summary>
	/// Both axes stay set after the run, so a later call replaces them rather than adding to them.
	/// </summary>
	static void Axes(float x, float y, float seconds)
	{
		PlayerPrefs.SetFloat("xaxis", x);
		PlayerPrefs.SetFloat("yaxis", y);
		Engine.Run(seconds);
	}

	// Puts the soldier one step beside a person and lets a frame find the contact.
	static waypoints Meet(string name)
	{
		Engine.Run(0.02f);
		Find("ContractKiller").transform.position = Find(name).transform.position + new Vector3(1, 0, 0);
		Engine.Run(0.02f);
		return Find(name).GetComponent<waypoints>();
	}

	[Fact]
	public void LoadingResetsTheFlagsAndSplashLoadsTheMenu()
	{
		// The flags are set after the scene is built but before its first frame. A zero sum
		// therefore shows that this first frame cleared both flags.
		Scenes.Loading();
		PlayerPrefs.SetInt("gamepaused", 1);
		PlayerPrefs.SetInt("gameplay", 1);
		Engine.Run(0.02f);
		Assert.Equal(0, PlayerPrefs.GetInt("gamepaused") + PlayerPrefs.GetInt("gameplay"));
		Find("Loading").GetComponent<loadingL>().spla();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The Loading scene is built again so the second MainMenu check does not just see the load
		// from loadingL.spla.
		Scenes.Loading();
		Find("Splash").GetComponent<splash>().spla();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AxesRunTurnAndStay()
	{
		Scenes.Soldier();
		Axes(0, 1, 0.1f);
		Assert.True(Animator.GetBool("Forward") && !Animator.GetBool("Back") && !Animator.GetBool("Pistol"));
		Axes(0, -1, 0.1f);
		Assert.True(Animator.GetBool("Back") && !Animator.GetBool("Forward"));
		Axes(1, 0, 1);
		Assert.Equal(90, Find("ContractKiller").transform.eulerAngles.y, 1);
		Assert.True(Animator.GetBool("Forward"));
		Axes(-1, 1, 1);
		Assert.Equal(45, Find("ContractKiller").transform.eulerAngles.y, 1);
		Axes(0, 0, 0.1f);
		Assert.False(Animator.GetBool("Forward") || Animator.GetBool("Back"));
		// In pistol mode, forward movement also sets Pistol. Once fire is held, a full second of x
		// axis leaves the yaw at 45, so held fire stops the axis from turning him.
		Control.Mode();
		Axes(0, 1, 0.1f);
		Assert.True(Animator.GetBool("Forward") && Animator.GetBool("Pistol"));
		Control.OnPointerDownFire();
		Axes(1, 0, 1);
		Assert.Equal(45, Find("ContractKiller").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ModeSwitchesBetweenHandsAndPistol()
	{
		Scenes.Soldier();
		Engine.Run(0.02f);
		Control.Mode();
		Assert.True(Find("One Pistol").activeSelf && !Find("Empty").activeSelf);
		Assert.True(Find("AimCamera").activeSelf && !Find("MainCamera").activeSelf);
		Assert.True(Shown("Canvas", 1) && !Shown("Canvas", 13));
		Control.Mode();
		Assert.True(!Find("One Pistol").activeSelf && Find("Empty").activeSelf);
		Assert.True(!Find("AimCamera").activeSelf && Find("MainCamera").activeSelf);
		Assert.True(!Shown("Canvas", 1) && Shown("Canvas", 13));
	}

	[Fact]
	public void FireButtonNeedsThePistolAndTheKeyDoesNot()
	{
		Scenes.Soldier();
		Engine.Run(0.02f);
		Control.OnPointerDownFire();
		Assert.False(Animator.GetBool("Fire") || Control.fireButtonStatus);
		Control.Mode();
		Control.OnPointerDownFire();
		Assert.True(Animator.GetBool("Fire") && !Control.action.recoil);
		Control.OnPointerUpFire();
		Assert.True(!Animator.GetBool("Fire") && Control.action.recoil);
		Control.Mode();
		// yaxis is still 1 here. The key press is picked up by the next frame: it sets Fire and
		// clears Forward without the pistol. Its release sets recoil and clears fireButtonStatus.
		Axes(0, 1, 0.02f);
		Engine.Press("Horizontal");
		Engine.Run(0.02f);
		Assert.True(Animator.GetBool("Fire") && !Animator.GetBool("Forward") && Control.fireButtonStatus);
		Engine.Release("Horizontal");
		Engine.Run(0.02f);
		Assert.True(!Animator.GetBool("Fire") && Control.action.recoil && !Control.fireButtonStatus);
	}

	[Fact]
	public void LivesBarFollowsPowerAndTheJacketRestoresIt()
	{
		Scenes.Soldier();
		Engine.Run(0.02f);
		// At power 16, LivesBar segments 0 and 1 are hidden first. At power 8 the jacket is
		// offered, and a move to (-10, 0, 0) restores power to 25 within two frames.
		Control.soldierPower = 16;
		Engine.Run(0.02f);
		Assert.True(!Shown("LivesBar", 0) && !Shown("LivesBar", 1) && Shown("LivesBar", 2) && Shown("LivesBar", 5));
		Assert.False(Find("HealthJacket").activeSelf);
		Control.soldierPower = 8;
		Engine.Run(0.02f);
		Assert.True(!Shown("LivesBar", 3) && Shown("LivesBar", 4));
		Assert.True(Find("HealthJacket").activeSelf && Find("GetHealthJacket").activeSelf);
		Find("ContractKiller").transform.position = new Vector3(-10, 0, 0);
		Engine.Run(0.04f);
		Assert.Equal(25, Control.soldierPower);
		Assert.True(Find("SuccessfullyHealthJacket").activeSelf && Shown("LivesBar", 0));
		Assert.Null(Find("HealthJacket"));
	}

	[Fact]
	public void SoldierDrivesTheCarAndWalksAgain()
	{
		Scenes.Soldier();
		Transform soldier = Find("ContractKiller").transform, car = Find("SecurityCar").transform;
		soldier.position = new Vector3(8, 0, 0);
		Engine.Run(0.02f);
		Assert.True(Shown("Canvas", 12));
		soldier.position = Vector3.zero;
		Engine.Run(0.02f);
		Assert.False(Shown("Canvas", 12));
		// SitStand toggles. The first call hides the soldier and parents him to the car with drag
		// 0.15; the second unparents him and sets drag 500.
		Control.SitStand();
		Assert.True(!soldier.gameObject.activeSelf && soldier.parent == car);
		Assert.True(car.GetComponent<RCCCarControllerV2>().enabled && car.GetComponent<Rigidbody>().drag == 0.15f);
		Assert.True(Find("CarCamera").activeSelf && Shown("CarCanvas", 0) && !Find("MainCamera").activeSelf);
		Control.SitStand();
		Assert.True(soldier.gameObject.activeSelf && soldier.parent == null && car.GetComponent<Rigidbody>().drag == 500);
		Assert.True(!Find("CarCamera").activeSelf && !Shown("CarCanvas", 0) && Find("MainCamera").activeSelf);
	}

	[Fact]
	public void PunchHurtsTheConvictAndLosesTheGameOnThePrisoner()
	{
		Scenes.Soldier();
		waypoints convict = Meet("Convict");
		Control.AttackingEnemyDecPower();
		Assert.Equal(4, convict.enemyPower);
		// A frame at the origin ends the contact, so the next punch leaves the convict's power at
		// 4.
		Find("ContractKiller").transform.position = Vector3.zero;
		Engine.Run(0.02f);
		Control.AttackingEnemyDecPower();
		Assert.Equal(4, convict.enemyPower);
		waypoints prisoner = Meet("Prisoner");
		Control.AttackingEnemyDecPower();
		Assert.Equal(0, prisoner.enemyPower);
		// The empty level name at 1.9 s, and GameOver by 2.1 s, place the load about 2 s after the
		// deadly punch.
		Engine.Run(1.9f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void ConvictPatrolsTheRouteAndEngagesTheSoldier()
	{
		Scenes.Soldier();
		waypoints convict = Find("Convict").GetComponent<waypoints>();
		string route = "0";
		for (int second = 0; second < 62; second++)
		{
			Engine.Run(1);
			// The route records the convict's waypoint index each time it changes. The digit
			// subtraction only works for single-digit indexes, and "01201" means the route came
			// back to 0 within 62 s.
			if (route[route.Length - 1] - '0' != convict.i)
				route += convict.i;
		}
		Assert.Equal("01201", route);
		Meet("Convict");
		Engine.Run(0.1f);
		// Meeting the convict ends its patrol and turns it toward the soldier, who stands one step
		// along +x, so the convict's yaw is 90.
		Assert.True(!convict.patroling && convict.soliderEnemy == Find("ContractKiller").transform);
		Assert.Equal(90, convict.transform.eulerAngles.y, 1);
		Assert.True(Meet("Prisoner").patroling);
	}

	[Fact]
	public void ConvictHurtsTheUnarmedSoldierUntilHeDies()
	{
		Scenes.Soldier();
		waypoints convict = Meet("Convict");
		convict.KicingPunchingSoldier();
		Assert.True(Control.soldierPower == 23 && Animator.GetBool("Damage"));
		Control.Mode();
		convict.KicingPunchingSoldier();
		Assert.Equal(23, Control.soldierPower);
		Control.Mode();
		// With power at 0, two hits set Death. Assert.Single over the log shows that GameOver is
		// still loaded only once.
		Control.soldierPower = 0;
		convict.KicingPunchingSoldier();
		convict.KicingPunchingSoldier();
		Assert.True(Animator.GetBool("Death"));
		Engine.Run(1.9f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Single(Engine.log.FindAll(line => line == "level loaded: GameOver"));
	}

	[Fact]
	public void DeadConvictScoresAndIsRemoved()
	{
		Scenes.Soldier();
		waypoints convict = Meet("Convict");
		for (int punch = 0; punch < 5; punch++)
			Control.AttackingEnemyDecPower();
		Engine.Run(0.02f);
		Assert.Equal(100, PlayerPrefs.GetFloat("Score"));
		Assert.Equal(1, PlayerPrefs.GetFloat("DeadEnemies"));
		Assert.True(Shown("Canvas", 6) && Shown("Convict", 3) && !Shown("Convict", 0) && !convict.enabled);
		Engine.Run(10);
		Assert.Null(Find("Convict"));
	}
}
