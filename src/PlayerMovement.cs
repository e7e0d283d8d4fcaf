/*
 * Drives the player's bike. Each physics step it drains fuel, counts down the timer and works out
 * the distance in km, then sets the rigidbody's velocity from the throttle flags and the device
 * tilt. UI buttons call Accelerate, brake and NormalAcceleration to set the flags that FixedUpdate
 * reads. Trigger contact with objects tagged "Vehicles" adds score, near misses and bonus time,
 * while a solid collision with one kills the player. The "mode" string in PlayerPrefs picks the
 * end rule: in "fuel" and "time" modes, empty fuel or a zero timer loses the level and reaching
 * the target distance completes it. Static fields share death, throttle and score state with other
 * scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 80f;
    public float gravity = 20f;
    /// <summary>
    /// Current forward speed before the final doubling into velocity. FixedUpdate moves it toward
    /// speed, BrakeSpeed or NormalSpeed, depending on the pedal flags.
    /// </summary>
    float forwardSpeed;
    /// <summary>
    /// Read by other scripts. NearMiss counts vehicles passed, distCoin and ScrCoin mirror distance
    /// and score every frame, and speedCoin keeps the largest velocity magnitude seen.
    /// </summary>
    public static float NearMiss, distCoin, ScrCoin, speedCoin;
    public GameObject die;
    float HighDist, HighScore;
    public static bool Isdead;
    public Animator dead;
    /// <summary>
    /// FuelValue runs on a 0 to 100 scale and drives the slider in fuel mode. Distance is not read
    /// here.
    /// </summary>
    float FuelValue = 100f, Distance;
    bool isFuel = false;
    private Rigidbody rigid;
    private Vector3 moveDirection;
    public static bool IsAccelerate;
    bool IsBrake;
    /// <summary>
    /// BrakeSpeed is the lowest speed while braking, and NormalSpeed is the speed the bike settles
    /// to when neither pedal is held.
    /// </summary>
    float BrakeSpeed = 0.15f, NormalSpeed = 2f;
    public Animator RightHand, LeftHand, BikeFR;
    public GameObject lightObj;
    bool isLight;
	public static bool _rewarded_Video_Bool=false;
	public AudioSource AudioBikeRace, AudioBikeCrash;
	public AudioClip audiocons;
	public GameObject DistText, TimeText;
	/// <summary>
	/// Seconds left on the timer. Start replaces the 60 with a value based on the level, and each
	/// vehicle passed adds 5.
	/// </summary>
	public float TimeCal = 60f , ScoreToCal ,DisttoCal;
	public GameObject target; 
    public Text Speed, ScoreToDisp, H_ScoreToDisp, Score;
	Text Dist,time;
    public Image Fill;
	Color fillColor;
	public Slider slider;
	public Image img;
	public Text myspeed;
	public GameObject overtake;
	public GameObject overtake2;
	public GameObject lowFuel;
	public GameObject timeup;
	/// <summary>
	/// Target distance in km, copied from StartGame.currentLevel, so level 3 means 3 km.
	/// </summary>
	float distTarget;

	public GameObject Missionstatus;
	public Text MissionDist;

	public AudioSource hornSound;

	public GameObject[] cars;

	public GameObject hrlbody;



	public static PlayerMovement pvm;

	public GameObject steering;

	/// <summary>
	/// Set once the level is completed, so that neither completion nor a fuel or time loss fires
	/// again.
	/// </summary>
	public bool iscomplte=false;

	/// <summary>
	/// Puts death, pause, fuel and timer state back for a fresh run and re-enables the camera
	/// object.
	/// </summary>
	public void Reset()
    {
        Isdead = false;
        MenuScript.gameOver = false;
        MenuScript.menu.Ispause = false;
        FuelValue = 100f;
		TimeCal = 60f;
        die.gameObject.SetActive(true);
        die.gameObject.GetComponent<Camera>().enabled = true;
		Missionstatus.SetActive (false);
		// The time scale goes back to 1 before the Invoke, because Invoke counts scaled time and a
		// one-second delay would never elapse at 0.
		Time.timeScale = 1;
		Invoke ("DelayMe", 1);


    }

    void DelayMe()
    {
        MenuScript.GMO = false;
    }

	void OnCollisionEnter(Collision col)
	{
		// Only counts while the level-complete panel on the first child is hidden, so a crash
		// after finishing does nothing. Setting Isdead makes the next FixedUpdate stop the bike
		// and show the scores.
		if (col.gameObject.tag == "Vehicles" && !transform.GetChild(0).GetComponent<MenuScript>().levelComplete.activeSelf)
		{
			Destroy (col.gameObject);
			dead.SetTrigger ("IsDead");
			img.gameObject.SetActive (true);
			Isdead = true;
			print ("hell");
			AudioBikeCrash.Play ();
		}
	}

	void funn()
	{
		Time.timeScale = 0;
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Fuel") {
			// The check happens before adding, so any value up to 100 still gains 20, for example
			// 95 becomes 115.
			if (FuelValue <= 100f) {
				FuelValue += 20f;
			}
			Destroy (col.gameObject);
		}

		// The trigger around a vehicle is entered before passing it. Every mode adds 100 score;
		// only "time" plays the "5plus" animation, and the other branches play "overTake2".
		if (col.gameObject.tag == "Vehicles") {
			if (PlayerPrefs.GetString ("mode") == "time") {
				print ("Ok");
				overtake.gameObject.GetComponent<Animator> ().SetTrigger ("5plus");
				ScoreToCal += 100;
			} else if (PlayerPrefs.GetString ("mode") == "Fuel") {
				overtake2.gameObject.GetComponent<Animator> ().SetTrigger ("overTake2");
				ScoreToCal += 100;
			} else {
				overtake2.gameObject.GetComponent<Animator> ().SetTrigger ("overTake2");
				ScoreToCal += 100;
			}

		}
	}

	void OnTriggerExit(Collider col){
		// Leaving the trigger counts as a pass: one near miss and 5 seconds added. AnimStart
		// clears the overtake flag 2 seconds later.
		if (col.gameObject.tag == "Vehicles") {
			NearMiss += 1f;
			TimeCal += 5f;
			Invoke ("AnimStart", 2);
		}
	}

	void AnimStart(){
		overtake.gameObject.GetComponent<Animator> ().SetBool ("overTake", false);
	}


    public void light()
    {
        // The toggle always flips, but the light stays off while dead even when the flag turns on.
        isLight = !isLight;
        if (isLight && !Isdead)
            lightObj.SetActive(true);
        else
            lightObj.SetActive(false);
    }

    public void Horn()
    {
      hornSound.Play();
    }

    public void HornAnim()
    {
        GetComponent<Animator>().SetTrigger("isHorn");
        print("yes");
    }

    public void Accelerate()
    {
        // Throttle is ignored while braking. NormalAcceleration must clear IsBrake first.
        if (!IsBrake)
        {
            IsAccelerate = true;
            GetComponent<Animator>().SetBool("isRace", true);
        }
    }

    public void brake()
    {
        IsBrake = true;
		GetComponent<Animator>().SetBool("isBrake", true);
    }

    /// <summary>
    /// Releasing either pedal clears both flags, so FixedUpdate falls into its coasting branch.
    /// </summary>
    public void NormalAcceleration()
    {
		GetComponent<Animator>().SetBool("isRace", false);
		GetComponent<Animator>().SetBool("isBrake", false);
        IsAccelerate = false;
        IsBrake = false;
    }

	/// <summary>
	/// Invoked one second after the level-complete panel opens.
	/// </summary>
	public void compads(){
		AdsManager.Instance.ShowBannerAtTopLeft ();
		AdsManager.Instance.CompleteAd_Unity_Admob_Applovin_StartAppIntertitial ();




	}



    void Start()
    {
     
        rigid = GetComponent<Rigidbody>();
		// Start runs in the loaded stage, reading the level that StartGame.LevelSelection stored
		// before the load.
		distTarget = StartGame.currentLevel;

		if (PlayerPrefs.GetString ("mode")=="time" || PlayerPrefs.GetString ("mode")=="fuel") {
			Missionstatus.SetActive (true);
			MissionDist.text =  distTarget + " KM";
			// In time and fuel modes the mission panel shows the target and holds the game at time
			// scale 0. Reset is one place that puts it back to 1.
			Time.timeScale = 0;
		}

		// Example: level 2 gives 30 + 10 = 40 s, and level 10 switches to the steeper rule, 30 +
		// 150 = 180 s.
		TimeCal = 30 + StartGame.currentLevel *5;
		if (StartGame.currentLevel >= 10) {
			TimeCal = 30 + StartGame.currentLevel *15;
		
		}
        NearMiss = 0;
        HighScore = PlayerPrefs.GetFloat("score"); 
		slider.gameObject.SetActive (false);
        Isdead = false;
        img.gameObject.SetActive(false);
		Dist = DistText.GetComponent<Text> ();
		time = TimeText.GetComponent<Text> ();
		fillColor = Fill.color;

		lightObj.SetActive(false);

    }

    void Update()
    {
        // Copies the score and distance into statics every frame, so other scripts see values at
        // most one frame old.
        ScrCoin = ScoreToCal;
        distCoin = DisttoCal;
        if (rigid.velocity.magnitude > speedCoin)
            speedCoin = rigid.velocity.magnitude;

        // The best score is written to PlayerPrefs as soon as the current run passes it, not only
        // at the end.
        if (ScoreToCal > HighScore)
        {
            PlayerPrefs.SetFloat("score", ScoreToCal);
            HighScore = PlayerPrefs.GetFloat("score");
        }




    }


    void fun()
    {
        Time.timeScale = 0;
    }
    void FixedUpdate()
    {
        // Drain is 0.025 per step, plus 0.05 more while accelerating. At 50 steps per second, 100
        // fuel lasts 80 s when idle, or about 27 s at full throttle.
        if (isFuel == false)
        {
            if (FuelValue >= 0 && !MenuScript.menu.Ispause)
                FuelValue -= 0.025f;
            if (FuelValue > 0 && !MenuScript.menu.Ispause && IsAccelerate)
                FuelValue -= 0.05f;


        }

        if (Isdead == false)
        {
			if (PlayerPrefs.GetString ("mode") == "fuel") {
				// Distance left is the target minus the straight-line distance from the start
				// point in km. Example: target 2 and 500 units travelled give 1.5.
				DisttoCal = distTarget - Vector3.Distance (new Vector3 (0, 0, 0.3f), transform.position) / 1000f;
				time.gameObject.SetActive (false);
				slider.gameObject.SetActive (true);

				slider.value = FuelValue;
				// Below 10 the low-fuel warning plays and the fill turns red. fillColor, saved in
				// Start, restores the colour above 10.
				if (slider.value < 10f) {

					lowFuel.GetComponent<Animator> ().SetBool ("LowFuel", true);

					Fill.color = Color.red;
				} else {
					lowFuel.GetComponent<Animator> ().SetBool ("LowFuel", false);
					Fill.color = fillColor;
				}

				// Running out of fuel calls GameOver once. Isdead then keeps this block from
				// running again, and the kinematic body stops physics from moving the bike.
				if (slider.value <= 0f && iscomplte == false) {
					lowFuel.GetComponent<Animator> ().SetBool ("LowFuel", false);
					die.gameObject.GetComponent<MenuScript> ().GameOver ();
					Isdead = true;
					GetComponent<Rigidbody> ().isKinematic = true;
					Debug.Log ("GameOver");
					slider.value = 5f;
				

				
				}
			} else if (PlayerPrefs.GetString ("mode") == "time") {
				
				DisttoCal = distTarget - Vector3.Distance (new Vector3 (0, 0, 0.3f), transform.position) / 1000f;
				time.gameObject.SetActive (true);
				slider.gameObject.SetActive (false);
				// At zero the loss is raised once. Between 0 and 10 s the "TimeUp" warning shows,
				// and above 10 it is hidden.
				if (TimeCal <= 0f && iscomplte == false) {
					timeup.GetComponent<Animator> ().SetBool ("TimeUp", false);
					die.gameObject.GetComponent<MenuScript> ().GameOver ();
					Isdead = true;
					TimeCal = 5f;

					Debug.Log ("GameOver");



				} else if (TimeCal <= 10f) {
					timeup.GetComponent<Animator> ().SetBool ("TimeUp", true);
				}else if (TimeCal > 10f) {
					timeup.GetComponent<Animator> ().SetBool ("TimeUp", false);
				}
			
			} else if (PlayerPrefs.GetString ("mode") == "traffic") {
				// Traffic and unknown modes have no target, so the value shown is the distance
				// covered rather than the distance left.
				DisttoCal = Vector3.Distance (new Vector3 (0, 0, 0.3f), transform.position) / 1000f;
				time.gameObject.SetActive(false);
				slider.gameObject.SetActive (false);
			
			} else {
				DisttoCal = Vector3.Distance (new Vector3 (0, 0, 0.3f), transform.position) / 1000f;

				slider.gameObject.SetActive (false);
				time.gameObject.SetActive(false);
			}
			Dist.text = DisttoCal.ToString("F1");

			// The timer counts down in every mode while not paused. Inside FixedUpdate,
			// Time.deltaTime is the fixed step.
			if (!MenuScript.menu.Ispause) {
				TimeCal -= Time.deltaTime;

			}

			time.text = TimeCal.ToString("F0");
			Score.text = ScoreToCal.ToString("F0");
			// Completion applies only in time and fuel modes. The saved "levels" value is raised
			// to this level only when it is not already higher.
			if (DisttoCal <= 0f && iscomplte == false) {
				if (PlayerPrefs.GetString ("mode") == "time" || PlayerPrefs.GetString ("mode") == "fuel") {

					if (StartGame.currentLevel >= PlayerPrefs.GetInt ("levels")) {
						
						PlayerPrefs.SetInt ("levels", StartGame.currentLevel);
					}
					
						
					// The panel check makes the pause, the audio stop and the ad call happen once,
					// even if this block runs again.
					if (!transform.GetChild (0).GetComponent<MenuScript> ().levelComplete.activeSelf) {
						iscomplte = true;
						MenuScript.menu.Ispause = true;
						AudioBikeRace.Stop ();
						transform.GetChild (0).GetComponent<MenuScript> ().levelComplete.SetActive (true);
						die.GetComponent<AudioSource> ().enabled = false;
						Invoke ("compads", 1);

					}

					// Freezes the bike and turns off its collider and the traffic spawner, so no
					// crash or trigger can follow the completion.
					transform.GetChild (0).GetComponent<MenuScript> ().Gamecanvas.gameObject.SetActive (false);
					GetComponent<Rigidbody> ().isKinematic = true;
					GetComponent<BoxCollider> ().enabled = false;
					hrlbody.GetComponent<TrafficGenerator> ().enabled = false;
					hrlbody.SetActive (false);
					API_Manager.instance.showCompleteApi (true);
					DisttoCal = 100f;
				}
			} 


            if (IsAccelerate)
            {
                ScoreToCal += 0.25f;
				BikeFR.SetBool ("IsForward", true);
				RightHand.SetBool ("IsAccelerate", true);
				LeftHand.SetBool ("IsBreak", false);
				

				
                // forwardSpeed rises 0.05 per step up to speed, so 0 to 80 takes 1600 steps, or 32 s at
                // 50 steps per second.
                if (forwardSpeed <= speed)
	                forwardSpeed += 0.05f;

                else
	                forwardSpeed = speed;
                
            }

            else if (IsBrake)
            {
                BikeFR.SetBool("IsReverse", true);
				LeftHand.SetTrigger ("IsBreak");
                RightHand.SetBool("IsAccelerate", false);
               

                // Braking drops forwardSpeed by 0.5 per step to a floor of 0.15.
                if (forwardSpeed > BrakeSpeed)
	                forwardSpeed -= 0.5f;

                else
	                forwardSpeed = BrakeSpeed;
                
            }

            else
            {
               
				BikeFR.SetBool ("IsForward", false);
                BikeFR.SetBool ("IsReverse", false);
				LeftHand.SetBool ("IsBreak", false);
				RightHand.SetBool ("IsAccelerate", false);
              
              // Coasting eases down 0.08 per step toward 2, so 80 falls to 2 in 975 steps. A speed
              // below 2, such as 0.15 after braking, jumps straight to 2.
              if (forwardSpeed > NormalSpeed)
                    forwardSpeed -= 0.08f;

                else
                    forwardSpeed = NormalSpeed;
                
            }

	// Tilt beyond ±0.5 is nudged a little toward ±1. Example: 0.8 with a 0.02 step moves to about
	// 0.8007.
	float accelX = Input.acceleration.x;


	if (accelX < -0.5f && accelX < 0f)
	{
		accelX = Mathf.Lerp(accelX, -1f, Time.deltaTime / 6f);
	}
	else if (accelX > 0.5f)
	{
		accelX = Mathf.Lerp(accelX, 1f, Time.deltaTime / 6f);
	}

	float horizontal = Input.GetAxis ("Horizontal");

	if (horizontal < -0.5f && horizontal < 0f)
	{
		horizontal = Mathf.Lerp(horizontal, -1f, Time.deltaTime / 6f);
	}
	else if (horizontal > 0.5f)
	{
		horizontal = Mathf.Lerp(horizontal, 1f, Time.deltaTime / 6f);
	}

	float moveHorizontal = accelX * 5f;

	// Side speed grows with forward speed. Tilt 0.5 at forwardSpeed 80 gives x 20 and z 80, doubled
	// below to (40, 0, 160).
	Vector3 movement = new Vector3 (moveHorizontal*forwardSpeed/10, 0f, forwardSpeed);

	// Velocity is set directly each step, replacing what the physics engine computed, with no
	// vertical part.
	rigid.velocity = movement*2;


        }

        else
        {
            // While dead, the end scores are refreshed and the bike is held still every step.
            ScoreToDisp.text = ScoreToCal.ToString("F0");
            H_ScoreToDisp.text = HighScore.ToString("F0");
            rigid.velocity = rigid.velocity.normalized * 0;
			gameObject.GetComponent<AudioSource> ().enabled = false;
			gameObject.GetComponent<AudioSource> ().enabled = false;

        }

    }
	void Awake()
	{
		// Sets the static handle and shows car model 0 when currentcar is 0, or model 1 for any
		// other value. Traffic mode also turns on hrlbody, read through StartGame.sg.
		pvm = this;
		if (StartGame.currentcar == 0) {
			
			cars [0].SetActive (true);
		} else {
			cars [1].SetActive (true);

		}
		if (StartGame.sg.Mode == "traffic") {
			hrlbody.SetActive (true);
		}
	}


	void LateUpdate () {

        // Shows squared speed divided by 20, so a velocity of (0, 0, 20) reads 400 / 20 = 20.
        Speed.text = (rigid.velocity.sqrMagnitude / 20f).ToString("F0");
    }
}
