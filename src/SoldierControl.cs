/*
 * Drives a third-person soldier each frame from joystick axes read out of PlayerPrefs, using the
 * Actions component to run, back-run or idle, and turning the body for sideways and diagonal
 * input. The bool mode switches between an unarmed style (Run/Stay/Attack, main camera, "Empty"
 * arsenal) and a pistol style (C2 animations, aim camera, firing), and Mode() flips it together
 * with cameras and canvas children. SitStand() hands control to the security car by parenting and
 * hiding the soldier, then reverses it. Update also redraws a six-segment lives bar from
 * soldierPower, and trigger callbacks track the nearby enemy, the car prompt and health jacket
 * pickups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Description    :   Contorl the Soldier.

public class SoldierControl : MonoBehaviour
{

    public Actions action;                                      // Reference to Action.cs
    public PlayerController playerContorler;                  // Reference to the PlayerController.cs
    public Transform securityCar;                             // Refernece to the player's Security Car
    public GameObject canvas;                                 // Reference to Canvas Object
    public GameObject carCanvas;                              // Refernece to car canvas Object
    public GameObject carCamera;                              // Reference to Security Car Camera
    public GameObject mainCamera;                             // Reference to the soldier's main camera
    public GameObject aimCamera;                              // Reference to the soldier's Aim camera 
    public FightMode fightStatus;                             // Reference to fight status
    public GameObject currentEnemyToFightWith;                // Reference to Enemy
    public GameObject livesBar;                               // Reference to lives bar
    public GameObject healthJacket;                           // Reference to Health Jacket Object
    public AudioSource source;                                // Reference to Audio Source

    public AudioClip star;                                    // Health Jacket Voice 
    private GameObject person;
    
    public GameObject gethealthJacket;
    public GameObject successfullyHealthJacket;

    /// <summary>
    /// Turn rates in degrees per second, scaled by Time.deltaTime: speedRotateAngle is used for
    /// pure left/right input and speedRotateAngleTil for the four diagonals.
    /// </summary>
    public float speedRotateAngle;                            // Altering per Fram speed
    public float speedRotateAngleTil;
    /// <summary>
    /// Dead zone per axis: values within plus or minus the limit count as centered. With the
    /// default 0, only an exact 0 counts as centered, so straight forward needs x to be exactly 0.
    /// </summary>
    public float limitX = 0;                                  // Common Limit
    public float limitY = 0;                                  // Common Limit
    /// <summary>
    /// true selects the unarmed calls (Run, RunBack, Stay, Attack); false selects the pistol calls
    /// (C2Run, C2BackRun, C2Stay) and enables firing.
    /// </summary>
    public bool mode;                                         // Soldier Mode
    /// <summary>
    /// Held true while fire is down; Update then skips turning and skips forcing the idle
    /// animation, but still plays running.
    /// </summary>
    public bool fireButtonStatus;
    public bool drivingStatus;
    

    /// <summary>
    /// The inspector value at Start sets the size of each bar segment; a health jacket later sets
    /// it to 25.
    /// </summary>
    public float soldierPower;

    private float x, y;
    /// <summary>
    /// One sixth of the starting power. For example, a start of 30 gives segments of 5.
    /// </summary>
    public float soldierBarPowerRatio;

    /* ==========================================
     * Awake function to get the actions
     * ==========================================*/
    void Awake()
    {
        //For Parckour Control            
        action = transform.GetComponent<Actions>();
        // Awake fetches these components from this same GameObject; canvas, cameras and car
        // references must be assigned in the inspector before Start uses them.
        playerContorler = transform.GetComponent<PlayerController>();

        mode = true;

        source = transform.GetComponent<AudioSource>();



    }
    /* =============================================
     * Start function to set the car driver mode and other controls
     * ============================================*/
    void Start()
    {

        canvas.SetActive(true);
        drivingStatus = false;

        // Each scene start resets the "Score" float and the "waqt" int stored in PlayerPrefs.
        PlayerPrefs.SetFloat("Score", 0f);
        // Computed once here, so later power changes never resize the segments.
        soldierBarPowerRatio = soldierPower / 6f;
        PlayerPrefs.SetInt("waqt", 0);
    }

    /* ================================
     * Update function to get player 
     * Oriented values and control.
     * ===============================*/
    void Update()
    {
        // Get the contors from the universal script
        x = PlayerPrefs.GetFloat("xaxis");
        // The axes are written to PlayerPrefs by another script. A missing key reads as 0, which
        // falls through to the idle branch.
        y = PlayerPrefs.GetFloat("yaxis");

        /* =============================
         * Controls the soldier movement
         * ============================*/
        if (y > limitY && x <= limitX && x >= -limitX)
        {
            // The branches are tested in order and the first match wins. Input is cut into eight
            // sectors by the dead zone, with the diagonals needing both axes outside it. For
            // example, with limits 0.1, x=0.2 and y=0.5 fail the front and right tests and land in
            // front right.
            if (mode)
                action.Run();
            else
                action.C2Run();
            print("front");
        }
        else if (y < -limitY && x <= limitX && x >= -limitX)
        {
            if (mode)
                action.RunBack();
            else
                action.C2BackRun();
            print("back");
        }
        else if (x > limitX && y <= limitY && y >= -limitY)
        {
            // Pure sideways input turns the body and runs forward, which makes a circling motion
            // rather than a strafe.
            if (!fireButtonStatus)
                transform.Rotate(Vector3.up, speedRotateAngle * Time.deltaTime);
            if (mode)
                action.Run();
            else
                action.C2Run();
            print("right");
        }
        else if (x < -limitX && y <= limitY && y >= -limitY)
        {
            if (!fireButtonStatus)
                transform.Rotate(Vector3.up, -speedRotateAngle * Time.deltaTime);
            if (mode)
                action.Run();
            else
                action.C2Run();
            print("left");
        }
        else if (y > limitY && x > limitX && x > -limitX)
        {
            // Front diagonals turn at the diagonal rate toward their side while running forward.
            if (!fireButtonStatus)
                transform.Rotate(Vector3.up, speedRotateAngleTil * Time.deltaTime);
            if (mode)
                action.Run();
            else
                action.C2Run();
            print("front Right");
        }
        else if (y > limitY && x < -limitX && x < limitX)
        {
            if (!fireButtonStatus)
                transform.Rotate(Vector3.up, -speedRotateAngleTil * Time.deltaTime);
            if (mode)
                action.Run();
            else
                action.C2Run();
            print("front left");
        }
        else if (y < -limitY && x > limitX && x > -limitX)
        {
            // Back diagonals use the opposite sign to the matching front diagonal while playing
            // the back-run.
            if (!fireButtonStatus)
                transform.Rotate(Vector3.up, -speedRotateAngleTil * Time.deltaTime);
            if (mode)
                action.RunBack();
            else
                action.C2BackRun();
            print("back right");
        }
        else if (y < -limitY && x < -limitX && x < limitX)
        {
            if (!fireButtonStatus)
                transform.Rotate(Vector3.up, speedRotateAngleTil * Time.deltaTime);
            if (mode)
                action.RunBack();
            else
                action.C2BackRun();
            print("back left");
        }
        else
        {
            // Neutral input returns to idle only when not firing, so a held fire pose is not
            // overwritten.
            if (!fireButtonStatus)
                if (mode)
                    action.Stay();
                else
                    action.C2Stay();
        }

        // Controls the Fire Buttons for PC

        if (Input.GetButtonDown("Horizontal"))
        {

            // On PC the "Horizontal" button acts as fire. Unlike OnPointerDownFire, this path does
            // not check mode, and it also clears the Animator's "Forward" bool.
            action.C2Fire();
            fireButtonStatus = true;
            action.recoil = false;

            action.GetComponent<Animator>().SetBool("Forward", false);
        }
        if (Input.GetButtonUp("Horizontal"))
        {
            fireButtonStatus = false;
            action.recoil = true;
            action.C2Fire_Release();

        }


        // Controls the security soldier life bar

        if (soldierPower == 0)
        {
            // Lives bar children 5 down to 0 are lit by rising thresholds: child 5 while power is
            // nonzero, child 4 above one segment, and so on up to child 0 above five. With
            // segments of 5 and power 12, children 5 and 4 show and 3 to 0 are hidden.
            livesBar.transform.GetChild(5).gameObject.SetActive(false);


        }
        else
        {
            livesBar.transform.GetChild(5).gameObject.SetActive(true);
        }

        if (soldierPower <= soldierBarPowerRatio)
        {
            livesBar.transform.GetChild(4).gameObject.SetActive(false);


        }
        else
        {
            livesBar.transform.GetChild(4).gameObject.SetActive(true);
        }

        if (soldierPower <= soldierBarPowerRatio + soldierBarPowerRatio)
        {
            livesBar.transform.GetChild(3).gameObject.SetActive(false);
            // At two segments or less the health jacket and its prompt are shown. Nothing here
            // hides them again when power rises.
            healthJacket.SetActive(true);
            gethealthJacket.SetActive(true);

        }
        else
        {
            livesBar.transform.GetChild(3).gameObject.SetActive(true);
        }

        if (soldierPower <= soldierBarPowerRatio + soldierBarPowerRatio + soldierBarPowerRatio)
        {
            livesBar.transform.GetChild(2).gameObject.SetActive(false);


        }
        else
        {
            livesBar.transform.GetChild(2).gameObject.SetActive(true);
        }

        if (soldierPower <= soldierBarPowerRatio + soldierBarPowerRatio + soldierBarPowerRatio + soldierBarPowerRatio)
        {
            livesBar.transform.GetChild(1).gameObject.SetActive(false);


        }
        else
        {
            livesBar.transform.GetChild(1).gameObject.SetActive(true);
        }

        if (soldierPower <= soldierBarPowerRatio + soldierBarPowerRatio + soldierBarPowerRatio + soldierBarPowerRatio + soldierBarPowerRatio)
        {
            livesBar.transform.GetChild(0).gameObject.SetActive(false);


        }
        else
        {
            livesBar.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    // Unwanted colliosions trigger
    void OnCollisionEnter(Collision col)
    {

    }

    // 1. Triger's the Player's Security Car
    void OnTriggerEnter(Collider col)
    {
        // Car activation
        if (col.gameObject.tag == "Player")
        {
            // A collider tagged "Player" shows canvas child 12 as the drive prompt; OnTriggerExit
            // hides it.
            print("Press the button to drive the car");
            canvas.transform.GetChild(12).gameObject.SetActive(true);
        }
        if (col.gameObject.name == "Bip01")
        {
            // A collider named "Bip01" becomes the fight target. AttackingEnemyDecPower expects
            // its parent to carry a waypoints component.
            currentEnemyToFightWith = col.gameObject;
           
        }
        if (col.gameObject.tag == "HealthJacket")
        {
            source.PlayOneShot(star);
            // Power is set to a flat 25 and the segment size keeps its Start value. With segments
            // of 5, 25 lights children 5 to 1, while child 0 stays hidden because 25 is not above
            // 25.
            soldierPower = 25;
            print("HealthJacket");
            AdMediator.showVideo();
            successfullyHealthJacket.SetActive(true);
            // Destroys the collider's parent, so the jacket's trigger must sit on a child object.
            Destroy(col.gameObject.transform.parent.gameObject);
        }

    }
    private void OnTriggerExit(Collider col)
    {
        // Any collider leaving hides the drive prompt, not only the car.
        canvas.transform.GetChild(12).gameObject.SetActive(false);
        if (col.gameObject.name == "Bip01")
        {
            currentEnemyToFightWith = null;
        }
    }

    /* =============================================
     * Setup the mode and cameras
     * ===========================================*/
    public void Mode()
    {
        // Toggles the mode. Canvas children 1 and 13 are swapped so only one style's controls are
        // visible at a time.
        if (mode)
        {
            mode = false;
            playerContorler.SetArsenal("One Pistol");
            mainCamera.SetActive(false);
            aimCamera.SetActive(true);
            canvas.transform.GetChild(1).gameObject.SetActive(true);
            canvas.transform.GetChild(13).gameObject.SetActive(false);
        }
        else if (!mode)
        {
            mode = true;
            playerContorler.SetArsenal("Empty");
            mainCamera.SetActive(true);
            aimCamera.SetActive(false);
            canvas.transform.GetChild(1).gameObject.SetActive(false);
            canvas.transform.GetChild(13).gameObject.SetActive(true);
        }
    }

    // Setup the fire button pressed status
    public void OnPointerDownFire()
    {
        // Touch fire does nothing in unarmed mode; recoil is off while held and back on at
        // release.
        if (!mode)
        {
            action.C2Fire();
            fireButtonStatus = true;
            action.recoil = false;
        }
    }

    // Setup the fire button release status
    public void OnPointerUpFire()
    {
        if (!mode)
        {
            fireButtonStatus = false;
            action.recoil = true;
            action.C2Fire_Release();
        }
    }

    //Controls the fight mode 
    public void OnPoinerDownPunching()
    {
        // Punching is only possible in unarmed mode.
        if (mode)
            action.Attack();
    }

    /// <summary>
    /// Applies one hit to the current target. A convict loses one enemyPower and plays BulletHit. A
    /// non-convict has its power zeroed, and the game over scene loads after the coroutine's delay.
    /// </summary>
    public void AttackingEnemyDecPower()
    {

        // Soldier attacks enemies when they are convicts
        if (currentEnemyToFightWith != null && currentEnemyToFightWith.transform.parent.transform.GetComponent<waypoints>().isConvict)
        {
            currentEnemyToFightWith.transform.parent.transform.GetComponent<waypoints>().enemyPower--;
            currentEnemyToFightWith.transform.parent.transform.GetComponent<waypoints>().BulletHit();
        }
        //  Soldier attacks political prisoners. Penalty! -> Game over Scene
        else if (currentEnemyToFightWith != null && !currentEnemyToFightWith.transform.parent.transform.GetComponent<waypoints>().isConvict)
        {
            currentEnemyToFightWith.transform.parent.transform.GetComponent<waypoints>().enemyPower = 0;
            print("Wrong Person");
            // The coroutine is started by its string name, so renaming WaitAndLoadGameOver breaks
            // this call.
            StartCoroutine("WaitAndLoadGameOver");
        }


    }

    /* ==========================================
     * Sit & Stand enable & disable function. 
     * Sitting mode is called for securiy car.
     * Standing mode is called for soldier. 
     * ==========================================*/
    public void SitStand()
    {
        // Toggles between driving and walking, based on drivingStatus.
        if (!drivingStatus)
        {
            // The soldier is parented to the car before being hidden so it travels with it. Once
            // the GameObject is inactive, this script's Update stops, but its public methods still
            // respond to UI calls.
            transform.parent = securityCar;
            transform.gameObject.SetActive(false);
            securityCar.GetComponent<RCCCarControllerV2>().enabled = true;
            securityCar.transform.GetChild(11).gameObject.SetActive(true);
            // Low drag lets the car move freely; the exit path sets 500 so the parked car barely
            // moves.
            securityCar.GetComponent<Rigidbody>().drag = 0.15f;
            carCamera.SetActive(true);
            carCanvas.transform.GetChild(0).gameObject.SetActive(true);
            carCanvas.transform.GetChild(1).gameObject.SetActive(true);
            carCanvas.transform.GetChild(2).gameObject.SetActive(true);
            carCanvas.transform.GetChild(3).gameObject.SetActive(true);
            drivingStatus = true;
            aimCamera.SetActive(false);
            mainCamera.SetActive(false);
            canvas.transform.GetChild(13).gameObject.SetActive(false);
            canvas.transform.GetChild(1).gameObject.SetActive(false);
            canvas.transform.GetChild(9).gameObject.SetActive(false);

        }
        else if (drivingStatus)
        {

            // Unparenting leaves the soldier wherever the car has carried it.
            transform.parent = null;
            transform.gameObject.SetActive(true);
            securityCar.GetComponent<Rigidbody>().drag = 500f;
            securityCar.GetComponent<RCCCarControllerV2>().enabled = false;
            securityCar.transform.GetChild(11).gameObject.SetActive(false);
            carCamera.SetActive(false);
            carCanvas.transform.GetChild(0).gameObject.SetActive(false);
            carCanvas.transform.GetChild(1).gameObject.SetActive(false);
            carCanvas.transform.GetChild(2).gameObject.SetActive(false);
            carCanvas.transform.GetChild(3).gameObject.SetActive(false);
            drivingStatus = false;
            canvas.transform.GetChild(9).gameObject.SetActive(true);
            // Restores the camera and canvas child that match the mode the soldier had before
            // entering the car.
            if (!mode)
            {
                aimCamera.SetActive(true);
                canvas.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (mode)
            {
                mainCamera.SetActive(true);
            }
            canvas.transform.GetChild(13).gameObject.SetActive(true);
            canvas.transform.GetChild(9).gameObject.SetActive(true);

        }

    }

    /* ============================
     * Mini dellay. GameOver scene
     * loads in 2 seconds -> 1 scene
     * ===========================*/
    IEnumerator WaitAndLoadGameOver()
    {
        yield return new WaitForSeconds(2f);
        // Writes "cond" as 1 before loading the "GameOver" scene, using the older
        // Application.LoadLevel API.
        PlayerPrefs.SetInt("cond", 1);
        Application.LoadLevel("GameOver");
    }
}
