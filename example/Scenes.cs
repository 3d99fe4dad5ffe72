/*
 * Each public builder empties the engine with Engine.Reset, then makes every object through Make
 * and sets the scripts' public fields straight away. No frame has run yet, so Awake and Start see
 * these values on the first Engine.Run. The host finds objects by name, and the scripts find them
 * by tag or through these fields, so the names, tags and child counts here are what the game
 * relies on. Collider boxes decide which contacts the engine reports. Clips and textures carry
 * only a name, so the log and the drawn list can show them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built as a saved scene holds them: the objects that the scripts look up, their
/// public fields set before Awake, and blank placeholders for art and sound.
/// </summary>
public static class Scenes
{
	// An object at a local position, with children named 0 to children - 1 of which those listed are inactive.
	static GameObject Make(string name, Transform parent, float x, float y, float z, int children = 0, params int[] inactive)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition because the parent setter keeps the world
		// position; setting the position afterwards makes x, y, z local to the parent.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		for (int i = 0; i < children; i++)
			Make(i.ToString(), go.transform, 0, 0, 0).SetActive(System.Array.IndexOf(inactive, i) < 0);
		return go;
	}

	static void Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		// When the engine finds contacts, a pair with a trigger on either side gives
		// OnTriggerEnter, and any other pair gives OnCollisionEnter.
		box.isTrigger = trigger;
	}

	static AudioClip Clip(string name)
	{
		// PlayOneShot logs "sound " plus this name, which is how a played clip shows up in the
		// output.
		return new AudioClip { name = name };
	}

	public static void Loading()
	{
		Engine.Reset();
		Make("Loading", null, 0, 0, 0).AddComponent<loadingL>();
		Make("Splash", null, 0, 0, 0).AddComponent<splash>();
	}

	public static void Soldier()
	{
		Engine.Reset();
		GameObject canvas = Make("Canvas", null, 0, 0, 0, 14, 1, 6, 12);
		GameObject carCanvas = Make("CarCanvas", null, 0, 0, 0, 4, 0, 1, 2, 3);
		GameObject car = Make("SecurityCar", null, 10, 0, 0, 12, 11);
		car.tag = "Player";
		car.AddComponent<Rigidbody>().drag = 500;
		car.AddComponent<RCCCarControllerV2>().enabled = false;
		Box(car, 4, 2, 6, true);
		GameObject jacket = Make("HealthJacket", null, -10, 0, 0);
		// The jacket root starts inactive, so its Jacket pickup is not live and its trigger box
		// takes part in no contact until the root is activated.
		jacket.SetActive(false);
		GameObject pickup = Make("Jacket", jacket.transform, 0, 0, 0);
		pickup.tag = "HealthJacket";
		Box(pickup, 1, 1, 1, true);
		GameObject route = Make("Route", null, 0, 0, 0);
		// Pairs of x and z: P0 at (0, 30), P1 at (20, 30) and P2 at (20, 10), all children of
		// Route at its origin.
		float[] corners = { 0, 30, 20, 30, 20, 10 };
		for (int i = 0; i < 3; i++)
		{
			GameObject point = Make("P" + i, route.transform, corners[2 * i], 0, corners[2 * i + 1]);
			point.tag = "waypoints";
			Box(point, 2, 2, 2, true);
		}

		GameObject soldier = Make("ContractKiller", null, 0, 0, 0);
		soldier.AddComponent<Animator>();
		soldier.AddComponent<AudioSource>();
		Box(soldier, 1, 2, 1, false);
		soldier.AddComponent<Actions>();
		soldier.AddComponent<PlayerController>().arsenal = new GameObject[] { Make("Empty", soldier.transform, 0, 0, 0), Make("One Pistol", soldier.transform, 0, 0, 0) };
		// Child 1 is One Pistol, since Empty was made first, so the soldier starts with only the
		// Empty entry active.
		soldier.transform.GetChild(1).gameObject.SetActive(false);
		SoldierControl control = soldier.AddComponent<SoldierControl>();
		control.soldierPower = 24;
		control.speedRotateAngle = 90;
		control.speedRotateAngleTil = 45;
		control.star = Clip("star");
		control.securityCar = car.transform;
		control.canvas = canvas;
		control.carCanvas = carCanvas;
		control.mainCamera = Make("MainCamera", null, 0, 0, 0);
		control.aimCamera = Make("AimCamera", null, 0, 0, 0);
		control.aimCamera.SetActive(false);
		control.carCamera = Make("CarCamera", null, 0, 0, 0);
		control.carCamera.SetActive(false);
		control.livesBar = Make("LivesBar", null, 0, 0, 0, 6);
		control.healthJacket = jacket;
		control.gethealthJacket = Make("GetHealthJacket", null, 0, 0, 0);
		control.gethealthJacket.SetActive(false);
		control.successfullyHealthJacket = Make("SuccessfullyHealthJacket", null, 0, 0, 0);
		control.successfullyHealthJacket.SetActive(false);

		Person("Convict", true, 0, 15, route, canvas);
		Person("Prisoner", false, 20, 20, route, canvas);
	}

	static void Person(string name, bool isConvict, float x, float z, GameObject route, GameObject canvas)
	{
		// This makes six numbered children with child 3 inactive; Bip01, made next, becomes child
		// 6.
		GameObject person = Make(name, null, x, 0, z, 6, 3);
		// Bip01's trigger box shares its root with the person's own box, so the engine never pairs
		// those two.
		Box(Make("Bip01", person.transform, 0, 0, 0), 1, 1, 1, true);
		person.AddComponent<Animator>();
		person.AddComponent<Rigidbody>();
		Box(person, 1, 2, 1, false);
		waypoints patrol = person.AddComponent<waypoints>();
		patrol.isConvict = isConvict;
		patrol.waypoint = route.transform;
		patrol.canvas = canvas;
		patrol.patroling = true;
		patrol.speed = 1.35f;
	}

	public static void Sniper()
	{
		Engine.Reset();
		GameObject sniper = Make("SniperCamera", null, 0, 1, 0);
		sniper.tag = "MainCamera";
		sniper.AddComponent<Camera>();
		sniper.AddComponent<AudioSource>();
		GameObject firstPerson = Make("FirstPerson", sniper.transform, 0, 0, 0);
		firstPerson.AddComponent<Animation>();
		Make("Spark", firstPerson.transform, 0, 0, 0).SetActive(false);
		Gui_Aim aim = sniper.AddComponent<Gui_Aim>();
		aim.aimWhite = new Texture2D(64, 64) { name = "aimWhite" };
		aim.aimRed = new Texture2D(64, 64) { name = "aimRed" };
		aim.aimAdjustment = 2;
		aim.soldierPower = 60;
		aim.fire = Clip("fire");
		aim.reload = Clip("reload");
		aim.standing = Clip("standing");
		aim.hurt = Clip("hurt");
		aim.dead = Clip("dead");
		aim.fireButton = Make("FireButton", null, 0, 0, 0);
		aim.blood = Make("Blood", null, 0, 0, 0);
		aim.bullet = Make("Bullet", null, 0, 0, 0);
		aim.headShootText = Make("HeadShootText", null, 0, 0, 0);
		aim.headShoot = aim.headShootText.AddComponent<Text>();
		foreach (GameObject hidden in new GameObject[] { aim.blood, aim.bullet, aim.headShootText })
			hidden.SetActive(false);
		aim.soldierLifeBar = aim.soldierLives = Make("SoldierLifeBar", null, 0, 0, 0, 6);

		GameObject respawn = Make("Respawn", null, 0, 0, 0);
		EnemySponner sponner = respawn.AddComponent<EnemySponner>();
		// Templates sit at x = 8 * i - 12, that is -12, -4, 4, 12 and 20, at z 30 under Respawn,
		// which is at the origin. Template i is tagged enemy(i+1), so SpwanEnemy(i+1) copies it
		// through index i.
		sponner.enemies = new GameObject[5];
		for (int i = 0; i < sponner.enemies.Length; i++)
		{
			sponner.enemies[i] = Enemy("Template" + (i + 1), "enemy" + (i + 1), 8 * i - 12, 30, respawn.transform, respawn, sniper);
			sponner.enemies[i].SetActive(false);
		}
		// Two live enemies are placed at (0, 1, 20) and (10, 1, 10), built like the templates but
		// at the top level and active.
		Enemy("Enemy1", "enemy1", 0, 20, null, respawn, sniper);
		Enemy("Enemy2", "enemy2", 10, 10, null, respawn, sniper);
	}

	// An enemy of the sniper level; its templates are built by the same code, under Respawn.
	static GameObject Enemy(string name, string tag, float x, float z, Transform parent, GameObject respawn, GameObject sniper)
	{
		GameObject enemy = Make(name, parent, x, 1, z);
		enemy.tag = tag;
		enemy.AddComponent<BoxCollider>();
		enemy.AddComponent<Animator>();
		Enemy_Status status = enemy.AddComponent<Enemy_Status>();
		status.enemyPower = 9;
		status.respawn = respawn;
		enemy.AddComponent<waypoints>().soliderEnemy = sniper.transform;
		GameObject model = Make("Model", enemy.transform, 0, 0, 0);
		Make("Soldier", model.transform, 0, 0, 0, 3).AddComponent<Animation>();
		// Body sits one unit below the enemy, so at world height 0, and carries the solid box
		// tagged Enemy; the enemy's own box gets no size here.
		GameObject body = Make("Body", model.transform, 0, -1, 0);
		body.tag = "Enemy";
		Box(body, 0.6f, 1.5f, 0.6f, false);
		Make("HealthBar", enemy.transform, 0, 0, 0).AddComponent<LookAtCamera>();
		return enemy;
	}
}
