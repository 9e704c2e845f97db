/*
 * Drives a four-wheel car from keyboard axes or UI button flags, runs a level time limit and an
 * off-road countdown, and handles the fail, pause, restart and next-level flows. Start and
 * doublestart both read PlayerPrefs: the string "mode" picks which scene root is active and the
 * single terrain texture, and "ls1" chooses whether "playlevel", "playlevel2" or "playlevel3"
 * selects one of nine spawn points and the time limit. Each physics step FixedUpdate reads input,
 * steers, then calls one of Accelerate, breake or normal, and after that spacebreak when brk is
 * set, so the later call overrides brake torque set by the earlier one. It also writes three Text
 * labels that Start looks up. The fail and pause paths freeze play through Time.timeScale, and
 * restart, nextlevel and resume set it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Rigidbody on the same GameObject, because GetComponent&lt;Rigidbody&gt;() is called on
/// it throughout, and needs every serialized reference below assigned in the scene.
/// </summary>
public class movement : MonoBehaviour
{
    public WheelCollider FrontRightCollider;
    public WheelCollider FrontLeftCollider;
    public WheelCollider BackRightCollider;
    public WheelCollider BackLeftCollider;
    public Transform FrontRightWheelMesh;
    public Transform FrontLeftWheelMesh;
    public Transform BackLeftWheelMesh;
    public Transform BackRightWheelMesh;
    /// <summary>
    /// Written by moveleft and moveright, and always 10.5 there, since Mathf.Lerp(0, 30, 0.35) is
    /// 30 * 0.35.
    /// </summary>
    public float angle;
    public GameObject obj;
    public GameObject objspeed;
    public GameObject obj5sec;
    /// <summary>
    /// Button flags set by up, down, left, right and leftrightup. FixedUpdate ORs them with the
    /// keyboard axes, so either source can drive the car.
    /// </summary>
    private bool isup;
    private bool isdown;
    private bool isleft;
    private bool isright;
    /// <summary>
    /// Filled from obj, objspeed and obj5sec in Start and doublestart. FixedUpdate writes timer,
    /// km/h and timeleft into them, rounded to whole numbers.
    /// </summary>
    private Text text;
    private Text speed;
    private Text fivesec;
    /// <summary>
    /// True while the front wheels are steered. steerzero uses it to skip straightening wheels that
    /// are already straight.
    /// </summary>
    public bool turn;
    /// <summary>
    /// Requests one rear-brake application. It is set at spawn and when input opposes the direction
    /// of travel, and spacebreak clears it after braking.
    /// </summary>
    private bool brk;
    /// <summary>
    /// Rigidbody velocity in the car's own axes. The z component is forward (positive) or backward
    /// (negative) speed in m/s.
    /// </summary>
    private Vector3 localVel;
    /// <summary>
    /// The spawn number matches the level number 1 to 9 in all three level keys.
    /// </summary>
    public GameObject Spawn1;
    public GameObject Spawn2;
    public GameObject Spawn3;
    public GameObject Spawn4;
    public GameObject Spawn5;
    public GameObject Spawn6;
    public GameObject Spawn7;
    public GameObject Spawn8;
    public GameObject Spawn9;
    /// <summary>
    /// Off-road countdown in seconds. It is held at 1500 while any wheel touches a "road" collider
    /// and counts down only while all four are off it.
    /// </summary>
    private float timeleft = 1500f;
    private float tim;
    private string patch;
    private TerrainData tdata;
    public GameObject DayRoot;
    public GameObject StageRoot;
    public GameObject prefabtree;
    /// <summary>
    /// Level time limit in seconds, set per level by Start or doublestart and counted down in
    /// FixedUpdate.
    /// </summary>
    private float timer;
    /// <summary>
    /// Scratch array doublestart uses to swap the tree renderer's materials.
    /// </summary>
    public Material[] mats;
    public Material leaveswhite;
    public Material leavesgreen;
    public Material stem;
    public GameObject levelfailed;
    public GameObject pause;
    public GameObject levelcomp;
    /// <summary>
    /// Keeps the time-limit failure from requesting ads again in the same attempt. doublestart
    /// resets it.
    /// </summary>
    private bool isadshow;

    private void Start()
    {
        // Time.timeScale is a global that carries across scene loads. The fail and pause paths
        // leave it at 0, so it is restored here.
        AdsManager.SharedObject().HideBanner();
        Time.timeScale=1f;

        // Mode "d" shows DayRoot and hides StageRoot, while "s" and "n" do the reverse. Any other
        // value leaves both roots and the terrain as the scene has them.
        if (PlayerPrefs.GetString("mode") == "d")
        {
            DayRoot.gameObject.SetActive(true);
            StageRoot.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("mode") == "s")
        {
            DayRoot.gameObject.SetActive(false);
            StageRoot.gameObject.SetActive(true);
            // Replaces all of the terrain's texture layers with one layer whose texture is loaded
            // from Resources under the same letter as the mode.
            tdata = Terrain.activeTerrain.terrainData;
            tdata.splatPrototypes = new SplatPrototype[]
            {
                new SplatPrototype()
                {
                    texture=(Texture2D)Resources.Load("s"),
                }
            };
        }
        else if (PlayerPrefs.GetString("mode") == "n")
        {
            DayRoot.gameObject.SetActive(false);
            StageRoot.gameObject.SetActive(true);
            tdata = Terrain.activeTerrain.terrainData;
            tdata.splatPrototypes = new SplatPrototype[]
            {
                new SplatPrototype()
                {
                    texture=(Texture2D)Resources.Load("n"),
                }
            };
        }
        else if (PlayerPrefs.GetString("mode") == "d")
        {
            tdata = Terrain.activeTerrain.terrainData;
            tdata.splatPrototypes = new SplatPrototype[]
            {
                new SplatPrototype()
                {
                    texture=(Texture2D)Resources.Load("d"),
                }
            };
        }

        // ls1 picks the level key: 1 reads playlevel, 2 reads playlevel2, 3 reads playlevel3. A
        // value outside 1 to 9, including the 0 GetInt returns for a missing key, moves nothing
        // and leaves timer at 0. The first FixedUpdate then fails the level, because 0 minus a
        // step is below 0.1.
        if (PlayerPrefs.GetInt("ls1") == 1)
        {
            if (PlayerPrefs.GetInt("playlevel") == 1)///1st level 1
            {
                transform.position = Spawn1.transform.position;
                transform.rotation = Spawn1.transform.rotation;
                // Start's time limits for levels 1 to 9 are 40, 50, 65, 60, 58, 60, 81, 86 and 86
                // seconds. doublestart uses a shorter table for the same spawns.
                timer = 40f;

            }
            if (PlayerPrefs.GetInt("playlevel") == 2)///2nd level 1
            {
                transform.position = Spawn2.transform.position;
                transform.rotation = Spawn2.transform.rotation;
                timer = 50f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 3)///3rd level 1
            {
                transform.position = Spawn3.transform.position;
                transform.rotation = Spawn3.transform.rotation;
                timer = 65f;
            }

            if (PlayerPrefs.GetInt("playlevel") == 4)///4th level 1
            {
                transform.position = Spawn4.transform.position;
                transform.rotation = Spawn4.transform.rotation;
                timer = 60f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 5)///5th level 1
            {
                transform.position = Spawn5.transform.position;
                transform.rotation = Spawn5.transform.rotation;
                timer = 58f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 6)///6th level 1
            {
                transform.position = Spawn6.transform.position;
                transform.rotation = Spawn6.transform.rotation;
                timer = 60f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 7)///7th level 1
            {
                transform.position = Spawn7.transform.position;
                transform.rotation = Spawn7.transform.rotation;
                timer = 81f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 8)///8th level 1
            {
                transform.position = Spawn8.transform.position;
                transform.rotation = Spawn8.transform.rotation;
                timer = 86f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 9)///9th level 1
            {
                transform.position = Spawn9.transform.position;
                transform.rotation = Spawn9.transform.rotation;
                timer = 86f;
            }
        }

        // Same spawn and time table as above, keyed by playlevel2.
        if (PlayerPrefs.GetInt("ls1") == 2)
        {
            if (PlayerPrefs.GetInt("playlevel2") == 1)///1st level 2
            {
                transform.position = Spawn1.transform.position;
                transform.rotation = Spawn1.transform.rotation;
                timer = 40f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 2)///2nd level 2
            {
                transform.position = Spawn2.transform.position;
                transform.rotation = Spawn2.transform.rotation;
                timer = 50f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 3)///3rd level 2
            {
                transform.position = Spawn3.transform.position;
                transform.rotation = Spawn3.transform.rotation;
                timer = 65f;
            }

            if (PlayerPrefs.GetInt("playlevel2") == 4)///4th level 
            {
                transform.position = Spawn4.transform.position;
                transform.rotation = Spawn4.transform.rotation;
                timer = 60f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 5)///5th level 
            {
                transform.position = Spawn5.transform.position;
                transform.rotation = Spawn5.transform.rotation;
                timer = 58f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 6)///6th level 
            {
                transform.position = Spawn6.transform.position;
                transform.rotation = Spawn6.transform.rotation;
                timer =60f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 7)///7th level 
            {
                transform.position = Spawn7.transform.position;
                transform.rotation = Spawn7.transform.rotation;
                timer = 81f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 8)///8th level 
            {
                transform.position = Spawn8.transform.position;
                transform.rotation = Spawn8.transform.rotation;
                timer = 86f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 9)///9th level 
            {
                transform.position = Spawn9.transform.position;
                transform.rotation = Spawn9.transform.rotation;
                timer = 86f;
            }
        }

        // Same spawn and time table again, keyed by playlevel3.
        if (PlayerPrefs.GetInt("ls1") == 3)
        {
            if (PlayerPrefs.GetInt("playlevel3") == 1)///1st level 3
            {
                transform.position = Spawn1.transform.position;
                transform.rotation = Spawn1.transform.rotation;
                timer = 40f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 2)///2nd level 3
            {
                transform.position = Spawn2.transform.position;
                transform.rotation = Spawn2.transform.rotation;
                timer = 50f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 3)///3rd level 3
            {
                transform.position = Spawn3.transform.position;
                transform.rotation = Spawn3.transform.rotation;
                timer = 65f;
            }

            if (PlayerPrefs.GetInt("playlevel3") == 4)///4th level 
            {
                transform.position = Spawn4.transform.position;
                transform.rotation = Spawn4.transform.rotation;
                timer = 60f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 5)///5th level 
            {
                transform.position = Spawn5.transform.position;
                transform.rotation = Spawn5.transform.rotation;
                timer = 58f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 6)///6th level 
            {
                transform.position = Spawn6.transform.position;
                transform.rotation = Spawn6.transform.rotation;
                timer = 60f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 7)///7th level 
            {
                transform.position = Spawn7.transform.position;
                transform.rotation = Spawn7.transform.rotation;
                timer = 81f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 8)///8th level 
            {
                transform.position = Spawn8.transform.position;
                transform.rotation = Spawn8.transform.rotation;
                timer = 86f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 9)///9th level 
            {
                transform.position = Spawn9.transform.position;
                transform.rotation = Spawn9.transform.rotation;
                timer = 86f;
            }
        }

        // With brk true, the first FixedUpdate applies the rear brake once. turn false lets
        // steerzero skip the first step.
        brk = true;
        turn = false;
        // Puts the centre of mass at the rigidbody's local origin, replacing the one Unity
        // computes from the colliders.
        GetComponent<Rigidbody>().centerOfMass = Vector3.zero;
        // If any of these objects has no Text component, the field stays null and the label writes
        // in FixedUpdate throw.
        text = obj.GetComponent<Text>();
        speed = objspeed.GetComponent<Text>();
        fivesec = obj5sec.GetComponent<Text>();
        isup = false;
        isdown = false;
        isleft = false;
        isright = false;
    }

    private void FixedUpdate()
    {
        // While any wheel is on a road-tagged collider, the countdown is pinned at 1500 every
        // step.
        if (isoffroad() == false)
        {
            timeleft = 1500f;
			
            fivesec.text = timeleft.ToString("F0");
        }
        if (isoffroad() == true)
        {

            // Inside FixedUpdate, Time.deltaTime is the fixed timestep, so this subtracts seconds
            // of game time per physics step.
            timeleft -= Time.deltaTime;
            fivesec.text = timeleft.ToString("F0");
            if (timeleft <= 0)
            {
                // This path checks isadshow but does not set it, so it differs from the time-limit
                // failure below.
                if (isadshow == false)
                {
                    AdsManager.SharedObject().ShowBanner(); 
                    AdsManager.SharedObject().ShowAdmobInterstitial();
                }
                // With timeScale 0, Unity stops calling FixedUpdate, so this step is the last one
                // until resume, restart or nextlevel sets it back to 1.
                Time.timeScale = 0f;
                levelfailed.gameObject.SetActive(true);
            }
        }
        if (Input.GetKey(KeyCode.R))
        {
            // Reloads the current scene, so a new instance runs Start from scratch.
            Application.LoadLevel(Application.loadedLevel);
        }
        // Only the sign of each axis matters below. Any negative or positive value counts as a
        // full press.
        var h = Input.GetAxis("Horizontal");
        var v = Input.GetAxis("Vertical");
        // Left wins when both directions are active. When neither is active, steerzero straightens
        // the wheels.
        if (isleft == true || h < 0)
        {

            moveleft();
        }
        else if (isright == true || h > 0)
        {

            moveright();
        }
        else
        {
            steerzero();
        }
        // Rescales velocity to 25 m/s while keeping its direction. The speed label therefore tops
        // out at 25 * 3.6 = 90 km/h.
        if (GetComponent<Rigidbody>().velocity.magnitude > 25)
            GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * 25;
        var kmh = 3.6f * GetComponent<Rigidbody>().velocity.magnitude;
        // The label rounds the remaining time, so 39.6 seconds shows as "40".
        timer -= Time.deltaTime;
        text.text = timer.ToString("F0");
        // The level fails once under 0.1 seconds. isadshow limits the ad calls to one per attempt,
        // until doublestart clears it.
        if (timer < 0.1)
        {
            Time.timeScale = 0f;
            if (isadshow == false)
            {
                Debug.Log("fail");
                AdsManager.SharedObject().ShowBanner();
                AdsManager.SharedObject().ShowAdmobInterstitial();
                isadshow = true;
            }
            levelfailed.gameObject.SetActive(true);
        }

        speed.text = kmh.ToString("F0");
        localVel = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        // Pressing forward while rolling backward faster than 1 m/s sets brk. Accelerate then
        // zeroes all brakes, but spacebreak runs after it in the same step and sets rear brake 4,
        // which is what the physics step uses. This repeats each step while the car still moves
        // backward.
        if (isup == true || v > 0)
        {
            if (localVel.z < -1)
            {

                this.brk = true;
            }
            this.Accelerate();
        }

        else if (isdown == true || v < 0)
        {
            // Mirror of the case above: pressing reverse while rolling forward faster than 1 m/s
            // requests the rear brake.
            if (localVel.z > 1)
            {
                this.brk = true;
            }
            this.breake();

        }

        else
        {
            this.normal();
        }
        // Holding Space brakes every step. The brk path brakes once per request, because
        // spacebreak clears the flag.
        if (Input.GetKey(KeyCode.Space) || brk == true)
        {
            this.spacebreak();
        }

        // rpm / 60 gives revolutions per second, times 360 gives degrees per second, and times the
        // step gives this step's spin. For example, 100 rpm at a 0.02 s step spins the mesh 100 /
        // 60 * 360 * 0.02 = 12 degrees about its local x axis.
        FrontRightWheelMesh.Rotate(FrontRightCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        FrontLeftWheelMesh.Rotate(FrontLeftCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        BackLeftWheelMesh.Rotate(BackLeftCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        BackRightWheelMesh.Rotate(BackRightCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
    }

    public void steerzero()
    {
        // Returning early when already straight avoids rewriting the mesh angles on every idle
        // step.
        if (this.turn == false)
        {
            return;
        }

        turn = false;
        FrontLeftCollider.steerAngle = 0;
        FrontRightCollider.steerAngle = 0;
        // Mesh yaw is rebuilt as the collider steer angle minus the mesh's current z Euler angle,
        // and the x spin and z are kept. With the steer angle at 0, yaw becomes the negated z.
        FrontRightWheelMesh.localEulerAngles = new Vector3(FrontRightWheelMesh.localEulerAngles.x, FrontRightCollider.steerAngle - FrontRightWheelMesh.localEulerAngles.z, FrontRightWheelMesh.localEulerAngles.z);
        FrontLeftWheelMesh.localEulerAngles = new Vector3(FrontLeftWheelMesh.localEulerAngles.x, FrontLeftCollider.steerAngle - FrontLeftWheelMesh.localEulerAngles.z, FrontLeftWheelMesh.localEulerAngles.z);
    }

    public void Accelerate()
    {
        // All four brakes are cleared first, so an earlier spacebreak does not hold the car while
        // driving.
        FrontRightCollider.brakeTorque = 0;
        FrontLeftCollider.brakeTorque = 0;
        BackRightCollider.brakeTorque = 0;
        BackLeftCollider.brakeTorque = 0;

            // All four wheels get the same drive torque.
            BackRightCollider.motorTorque = 1.5f;
            BackLeftCollider.motorTorque = 1.5f;
            FrontRightCollider.motorTorque = 1.5f;
            FrontLeftCollider.motorTorque = 1.5f;
    }

    public void breake()
    {
        // Only the rear brakes are cleared here; front brake torque keeps whatever value it had.
        BackRightCollider.brakeTorque = 0f;
        BackLeftCollider.brakeTorque = 0f;
            // Negative torque on all four wheels slows forward motion and, once stopped, drives
            // the car backward.
            FrontRightCollider.motorTorque = -1.5f;
            FrontLeftCollider.motorTorque = -1.5f;

            BackRightCollider.motorTorque = -1.5f;
            BackLeftCollider.motorTorque = -1.5f;
    }
    public void moveleft()
    {
        // Setting turn makes steerzero straighten the wheels when left is released.
        turn = true;
        // Evaluates to the fixed 10.5 degrees, negated below for a left turn.
        angle = Mathf.Lerp(0, 30, 0.35f);
        this.FrontLeftCollider.steerAngle = -angle;
        this.FrontRightCollider.steerAngle = -angle;
        FrontRightWheelMesh.localEulerAngles = new Vector3(FrontRightWheelMesh.localEulerAngles.x, FrontRightCollider.steerAngle - FrontRightWheelMesh.localEulerAngles.z, FrontRightWheelMesh.localEulerAngles.z);
        FrontLeftWheelMesh.localEulerAngles = new Vector3(FrontLeftWheelMesh.localEulerAngles.x, FrontLeftCollider.steerAngle - FrontLeftWheelMesh.localEulerAngles.z, FrontLeftWheelMesh.localEulerAngles.z);
    }

    public void moveright()
    {
        // Same as moveleft but with a positive angle, giving a right turn.
        turn = true;
        angle = Mathf.Lerp(0, 30f, 0.35f);
        this.FrontLeftCollider.steerAngle = angle;
        this.FrontRightCollider.steerAngle = angle;
        FrontRightWheelMesh.localEulerAngles = new Vector3(FrontRightWheelMesh.localEulerAngles.x, FrontRightCollider.steerAngle - FrontRightWheelMesh.localEulerAngles.z, FrontRightWheelMesh.localEulerAngles.z);
        FrontLeftWheelMesh.localEulerAngles = new Vector3(FrontLeftWheelMesh.localEulerAngles.x, FrontLeftCollider.steerAngle - FrontLeftWheelMesh.localEulerAngles.z, FrontLeftWheelMesh.localEulerAngles.z);
    }

    /// <summary>
    /// Runs only when no forward or reverse input is active, so clearing isup and isdown does not
    /// change the current step.
    /// </summary>
    public void normal()
    {
        this.isup = false;
        this.isdown = false;
		// Above 20 m/s with no input, a small negative torque slows the car. At or below 20 m/s
		// all torques and brakes are zeroed, so it rolls freely.
		if (GetComponent<Rigidbody>().velocity.magnitude > 20) {
        BackRightCollider.motorTorque = -.55f;
           BackLeftCollider.motorTorque = -.55f;
           FrontRightCollider.motorTorque = -.55f;
          FrontLeftCollider.motorTorque = -.55f;
           BackRightCollider.brakeTorque = 0f;
           BackLeftCollider.brakeTorque = 0f;

		}
		else
		{
        BackRightCollider.motorTorque = 0f;
         BackLeftCollider.motorTorque = 0;
         FrontRightCollider.motorTorque = 0;
         FrontLeftCollider.motorTorque = 0;

         BackRightCollider.brakeTorque = 0f;
        BackLeftCollider.brakeTorque = 0f;
        FrontRightCollider.brakeTorque = 0;
        FrontLeftCollider.brakeTorque = 0;
		}
    }
    /// <summary>
    /// UI hook for forward input. up and down each clear the other. Apart from Start and
    /// doublestart, only down and normal reset isup.
    /// </summary>
    public void up()
    {
        this.isup = true;
        this.isdown = false;
    }
    public void down()
    {
        this.isup = false;
        this.isdown = true;
    }

    /// <summary>
    /// UI hooks for steering. left and right are mutually exclusive, and leftrightup clears both so
    /// steering falls back to the keyboard axis or to steerzero.
    /// </summary>
    public void left()
    {
        this.isleft = true;
        this.isright = false;
    }
    public void right()
    {
        this.isleft = false;
        this.isright = true;
    }
    public void leftrightup()
    {
        this.isleft = false;
        this.isright = false;
    }
    /// <summary>
    /// Brakes only the rear wheels, with torque 4. The next Accelerate clears it unless brk or
    /// Space asks again.
    /// </summary>
    public void spacebreak()
    {
        BackRightCollider.brakeTorque = 4f;
        BackLeftCollider.brakeTorque = 4f;
        brk = false;
    }
    /// <summary>
    /// Loads the scene named "main menu". Time.timeScale is left unchanged here, so it may still be
    /// 0 if called from a paused or failed state.
    /// </summary>
    public void mainmenu()
    {
        Application.LoadLevel("main menu");
    }

    /// <summary>
    /// Zeroes the velocity and hides every overlay before doublestart places the car again.
    /// </summary>
    public void restart()
    {
        // Resets the off-road countdown, which doublestart does not reset. The banner is hidden
        // only after doublestart has set Time.timeScale back to 1.
        timeleft = 1500f;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        levelcomp.gameObject.SetActive(false);
        pause.gameObject.SetActive(false);
        levelfailed.gameObject.SetActive(false);
        doublestart();
        AdsManager.SharedObject().HideBanner();
    }
    public void nextlevel()
    {
        // The key that is incremented follows "mode": "n" uses playlevel, "s" uses playlevel2, "d"
        // uses playlevel3. doublestart, however, picks the spawn from the key that "ls1" names. No
        // upper bound is applied: level 9 becomes 10, which matches no spawn, so the car stays in
        // place and keeps the timer it had.
        int level;
        if (PlayerPrefs.GetString("mode") == "n")
        {
            level = PlayerPrefs.GetInt("playlevel");
            level++;
            PlayerPrefs.SetInt("playlevel", level);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            doublestart();
        }
        else if (PlayerPrefs.GetString("mode") == "s")
        {
            level = PlayerPrefs.GetInt("playlevel2");
            level++;
            PlayerPrefs.SetInt("playlevel2", level);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            doublestart();
        }
        else if (PlayerPrefs.GetString("mode") == "d")
        {
            level = PlayerPrefs.GetInt("playlevel3");
            level++;
            PlayerPrefs.SetInt("playlevel3", level);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            doublestart();
        }
        // The panel is hidden for any mode, even one that matched no branch above.
        levelcomp.gameObject.SetActive(false);
    }
    private bool isoffroad()
    {
        // A wheel that is not grounded leaves its WheelHit at default with a null collider, so a
        // wheel in the air counts as off road.
        WheelHit wfr;
        FrontRightCollider.GetGroundHit(out wfr);
        WheelHit wfl;
        FrontLeftCollider.GetGroundHit(out wfl);
        WheelHit wbr;
        BackRightCollider.GetGroundHit(out wbr);
        WheelHit wbl;
        BackLeftCollider.GetGroundHit(out wbl);
        // Returns true only when none of the four wheels touches a collider tagged "road". One
        // road wheel is enough to return false.
        if (wfr.collider == null || wfr.collider.tag != "road")
        {
            if (wfl.collider == null || wfl.collider.tag != "road")
            {
                if (wbr.collider == null || wbr.collider.tag != "road")
                {
                    if (wbl.collider == null || wbl.collider.tag != "road")
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Requests ads on every call, with no isadshow check, then freezes play and shows the pause
    /// panel.
    /// </summary>
    public void Pause()
    {
        AdsManager.SharedObject().ShowBanner();
        AdsManager.SharedObject().ShowAdmobInterstitial();
        Time.timeScale = 0f;
        pause.gameObject.SetActive(true);
    }

    /// <summary>
    /// Undoes Pause, but leaves ads and other panels as they are.
    /// </summary>
    public void resume()
    {
        Time.timeScale = 1f;
        pause.gameObject.SetActive(false);
        AdsManager.SharedObject().HideBanner();
    }
    public void doublestart()
    {
        // Clearing isadshow and restoring timeScale re-enables time-limit ads and FixedUpdate for
        // the new attempt.
        isadshow = false;
        Time.timeScale = 1f;
        if (PlayerPrefs.GetString("mode") == "d")
        {
            DayRoot.gameObject.SetActive(true);
            StageRoot.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("mode") == "s")
        {
            DayRoot.gameObject.SetActive(false);
            StageRoot.gameObject.SetActive(true);
            // Renderer.materials returns a copy, so the edited array must be assigned back. The
            // tree renderer needs at least two material slots: slot 0 becomes the stem, and slot 1
            // becomes white leaves in "s" or green leaves in "n".
            mats = prefabtree.GetComponent<Renderer>().materials;
            mats[0] = stem;
          
            mats[1] = leaveswhite;
            prefabtree.GetComponent<Renderer>().materials = mats;
        }
        if (PlayerPrefs.GetString("mode") == "n")
        {
            DayRoot.gameObject.SetActive(false);
            StageRoot.gameObject.SetActive(true);
            mats = prefabtree.GetComponent<Renderer>().materials;
            mats[0] = stem;
         
            mats[1] = leavesgreen;
            prefabtree.GetComponent<Renderer>().materials = mats;
        }
        // Same single-layer terrain texture swap as in Start, chosen by the mode letter.
        if (PlayerPrefs.GetString("mode") == "s")
        {
            tdata = Terrain.activeTerrain.terrainData;
            tdata.splatPrototypes = new SplatPrototype[]
            {
                new SplatPrototype()
                {
                    texture=(Texture2D)Resources.Load("s"),
                }
            };
        }
        else if (PlayerPrefs.GetString("mode") == "n")
        {
            tdata = Terrain.activeTerrain.terrainData;
            tdata.splatPrototypes = new SplatPrototype[]
            {
                new SplatPrototype()
                {
                    texture=(Texture2D)Resources.Load("n"),
                }
            };
        }
        else if (PlayerPrefs.GetString("mode") == "d")
        {           
            tdata = Terrain.activeTerrain.terrainData;
            tdata.splatPrototypes = new SplatPrototype[]
            {
                new SplatPrototype()
                {
                    texture=(Texture2D)Resources.Load("d"),
                }
            };
        }

        // Same spawn selection as Start, but with shorter limits: 32, 45, 60, 55, 55, 58, 80, 85
        // and 85 seconds. For example, restarting level 1 gives 32 seconds where the first run
        // gave 40. If no level matches, timer keeps its previous value.
        if (PlayerPrefs.GetInt("ls1") == 1)
        {
            if (PlayerPrefs.GetInt("playlevel") == 1)///1st
            {
                transform.position = Spawn1.transform.position;
                transform.rotation = Spawn1.transform.rotation;
                timer = 32f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 2)///2nd
            {
                transform.position = Spawn2.transform.position;
                transform.rotation = Spawn2.transform.rotation;
                timer = 45f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 3)///3rd
            {
                transform.position = Spawn3.transform.position;
                transform.rotation = Spawn3.transform.rotation;
                timer = 60f;
            }

            if (PlayerPrefs.GetInt("playlevel") == 4)///4th
            {
                transform.position = Spawn4.transform.position;
                transform.rotation = Spawn4.transform.rotation;
                timer = 55f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 5)///5th
            {
                transform.position = Spawn5.transform.position;
                transform.rotation = Spawn5.transform.rotation;
                timer = 55f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 6)///6th
            {
                transform.position = Spawn6.transform.position;
                transform.rotation = Spawn6.transform.rotation;
                timer =58f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 7)///7th
            {
                transform.position = Spawn7.transform.position;
                transform.rotation = Spawn7.transform.rotation;
                timer = 80f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 8)///8th
            {
                transform.position = Spawn8.transform.position;
                transform.rotation = Spawn8.transform.rotation;
                timer = 85f;
            }
            if (PlayerPrefs.GetInt("playlevel") == 9)///9th
            {
                transform.position = Spawn9.transform.position;
                transform.rotation = Spawn9.transform.rotation;
                Debug.Log("c");
                timer = 85f;
            }
        }

        if (PlayerPrefs.GetInt("ls1") == 2)
        {
            if (PlayerPrefs.GetInt("playlevel2") == 1)///1st
            {
                transform.position = Spawn1.transform.position;
                transform.rotation = Spawn1.transform.rotation;
                timer = 32f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 2)///2nd
            {
                transform.position = Spawn2.transform.position;
                transform.rotation = Spawn2.transform.rotation;
                timer = 45f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 3)///3rd
            {
                transform.position = Spawn3.transform.position;
                transform.rotation = Spawn3.transform.rotation;
                timer = 60f;
            }

            if (PlayerPrefs.GetInt("playlevel2") == 4)///4th
            {
                transform.position = Spawn4.transform.position;
                transform.rotation = Spawn4.transform.rotation;
                timer = 55f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 5)///5th
            {
                transform.position = Spawn5.transform.position;
                transform.rotation = Spawn5.transform.rotation;
                timer = 55f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 6)///6th
            {
                transform.position = Spawn6.transform.position;
                transform.rotation = Spawn6.transform.rotation;
                timer = 58f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 7)///7th
            {
                transform.position = Spawn7.transform.position;
                transform.rotation = Spawn7.transform.rotation;
                timer = 80f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 8)///8th
            {
                transform.position = Spawn8.transform.position;
                transform.rotation = Spawn8.transform.rotation;
                timer = 85f;
            }
            if (PlayerPrefs.GetInt("playlevel2") == 9)///9th
            {
                Debug.Log("cc");
                transform.position = Spawn9.transform.position;
                transform.rotation = Spawn9.transform.rotation;
                timer = 85f;
            }
        }

        if (PlayerPrefs.GetInt("ls1") == 3)
        {
            if (PlayerPrefs.GetInt("playlevel3") == 1)///1st
            {
                transform.position = Spawn1.transform.position;
                transform.rotation = Spawn1.transform.rotation;
                timer = 32f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 2)///2nd
            {
                transform.position = Spawn2.transform.position;
                transform.rotation = Spawn2.transform.rotation;
                timer = 45f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 3)///3rd
            {
                transform.position = Spawn3.transform.position;
                transform.rotation = Spawn3.transform.rotation;
                timer = 60f;
            }

            if (PlayerPrefs.GetInt("playlevel3") == 4)///4th
            {
                transform.position = Spawn4.transform.position;
                transform.rotation = Spawn4.transform.rotation;
                timer = 55f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 5)///5th
            {
                transform.position = Spawn5.transform.position;
                transform.rotation = Spawn5.transform.rotation;
                timer =55f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 6)///6th
            {
                transform.position = Spawn6.transform.position;
                transform.rotation = Spawn6.transform.rotation;
                timer = 58f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 7)///7th
            {
                transform.position = Spawn7.transform.position;
                transform.rotation = Spawn7.transform.rotation;
                timer = 80f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 8)///8th
            {
                transform.position = Spawn8.transform.position;
                transform.rotation = Spawn8.transform.rotation;
                timer = 85f;
            }
            if (PlayerPrefs.GetInt("playlevel3") == 9)///9th
            {
                Debug.Log("ccc");
                transform.position = Spawn9.transform.position;
                transform.rotation = Spawn9.transform.rotation;
                timer = 85f;
            }
        }

        // Repeats Start's reset of brake request, steering, centre of mass, labels and input
        // flags, so a restarted attempt begins like a fresh one.
        brk = true;
        turn = false;
        GetComponent<Rigidbody>().centerOfMass = Vector3.zero;
        text = obj.GetComponent<Text>();
        speed = objspeed.GetComponent<Text>();
        fivesec = obj5sec.GetComponent<Text>();
        isup = false;
        isdown = false;
        isleft = false;
        isright = false;
    }
}
