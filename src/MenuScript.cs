/*
 * Runs the in-game pause, crash and game-over screens. Start resets the static flags, turns camera
 * audio on and hides the API panels. Update watches PlayerMovement.Isdead and schedules GameOver
 * once. GameOver converts the run's stats into coins, adds them to the saved "coins" total and
 * fills the result texts. pause and resumefun undo each other's changes to the player, the traffic
 * and the audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour {


	public bool Ispause;

	public Button resume;
	public Button restart;
	public Button mainMenu;
	
	public Image BG;
	public Image oncrash;
	
	public Canvas pausecanvas;
	public Canvas Gamecanvas;
	public Canvas gameover;
	
	public Text _speed;
	public Text c_s;
	public Text c_d;
	public Text c_n;
	
	public Text NearMiss;
	public Text dist;
	public Text speed;
	public Text total;
	
	public GameObject maincamera;
	public GameObject maincamera2;
	/// <summary>
	/// Static flags outlive a scene reload, which is why Start clears them. gameOver stops GameOver
	/// from being scheduled twice, and GMO stops the payout from running twice.
	/// </summary>
	public static bool gameOver=false;
	public static bool isLevelComplete=false;
	public GameObject levelComplete;
	public GameObject Rewarded_Panel;
	public static bool GMO=false;
	public GameObject player;
	public static MenuScript menu;


	public AudioListener[] mylisterner;
	private int CoinScore;
	private int CoinDistance;
	private int CoinNearMiss;
	private int CoinHighSpeed;
	private int CoinTotal;
	
	void Awake ()
	{
	}
	// Use this for initialization
	void Start ()
	{
		menu = this;
		Time.timeScale = 1;
		if (PlayerPrefs.GetString ("mode") == "traffic") {
			// The int Random.Range excludes its maximum, giving 0 to 5, the six Patch values
			// GroundController's Start switches on.
			PlayerPrefs.SetInt ("Patch", UnityEngine.Random.Range (0, 6));
		}
		
		isLevelComplete = false;
		maincamera.GetComponent<AudioSource> ().enabled = true;
		maincamera2.GetComponent<AudioSource> ().enabled = true;
		
		Ispause = false;
		
		Gamecanvas.gameObject.SetActive (true);
		pausecanvas.gameObject.SetActive (false);
		
		gameOver = false;
		GMO=false;

		API_Manager.instance.showMenuApi (false);
		API_Manager.instance.showExitApi (false);
		API_Manager.instance.showCompleteApi (false);
		API_Manager.instance.showFailApi (false);
		API_Manager.instance.showPauseApi (false);

	}
	
	// Update is called once per frame
	private void Update ()
	{
		// GameOver sets Ispause, so after game over this block stops running. A crash while paused
		// is also ignored until resume.
		if (PlayerMovement.Isdead && !Ispause) {
			oncrash.gameObject.SetActive (true);
			resume.gameObject.SetActive (false);
			if (!gameOver) {
				// The crash image stays visible for one second, until GameOver hides it.
				Invoke ("GameOver", 1f);
				gameOver = true;
			}
		
		}
	}
	
	/// <summary>
	/// "next" loads scene index 2. "missionstatus" restores time and hides the Missionstatus object
	/// of the PlayerMovement at this object's root. Any other string does nothing.
	/// </summary>
	public void buttons (string buttons)
	{
		if (buttons == "next") {
			Application.LoadLevel (2);
			isLevelComplete = true;

			API_Manager.instance.showMenuApi (false);
			API_Manager.instance.showExitApi (false);
			API_Manager.instance.showCompleteApi (false);
			API_Manager.instance.showFailApi (false);
			API_Manager.instance.showPauseApi (false);

		}

		if (buttons == "missionstatus") {
			Time.timeScale = 1f;
			PlayerMovement.pvm.hrlbody.SetActive(true);
			gameObject.transform.root.GetComponent<PlayerMovement>().Missionstatus.SetActive(false);
		}
		
	}

	/// <summary>
	/// The player is frozen by making its rigidbody kinematic and turning off the TrafficGenerator
	/// on hrlbody. Time.timeScale is left unchanged, so the 0.5 s Invoke still fires.
	/// </summary>
	public void pause ()
	{
		Ispause = true;
		
		PlayerMovement.pvm.hrlbody.SetActive (false);
		
		maincamera.GetComponent<AudioSource> ().enabled = false;
		maincamera2.GetComponent<AudioSource> ().enabled = false;
		Gamecanvas.gameObject.SetActive (false);
		pausecanvas.gameObject.SetActive (true);
		player.GetComponent<Rigidbody> ().isKinematic = true;
		
		PlayerMovement.pvm.hrlbody.GetComponent<TrafficGenerator> ().enabled = false;
		API_Manager.instance.showPauseApi (true);
		API_Manager.instance.showMenuApi (false);
		API_Manager.instance.showExitApi (false);
		API_Manager.instance.showCompleteApi (false);
		API_Manager.instance.showFailApi (false);

		Invoke ("pausads", 0.5f);
	}

	/// <summary>
	/// Reverses every step of pause and also forces Time.timeScale back to 1.
	/// </summary>
	public void resumefun ()
	{
		PlayerMovement.pvm.hrlbody.SetActive (true);
		player.GetComponent<Rigidbody> ().isKinematic = false;
		
		PlayerMovement.pvm.hrlbody.GetComponent<TrafficGenerator> ().enabled = true;
		
		maincamera.GetComponent<AudioSource> ().enabled = true;
		maincamera2.GetComponent<AudioSource> ().enabled = true;
		
		Ispause = false;
		Time.timeScale = 1f;
		
		Gamecanvas.gameObject.SetActive (true);
		pausecanvas.gameObject.SetActive (false);
		API_Manager.instance.showMenuApi (false);
		API_Manager.instance.showExitApi (false);
		API_Manager.instance.showCompleteApi (false);
		API_Manager.instance.showFailApi (false);
		API_Manager.instance.showPauseApi (false);
	}

	public void RestartLevel ()
	{
		// Invoke runs on scaled time, so setting timeScale to 1 right after it lets the reload
		// fire even if time had been stopped.
		Invoke ("reload", 0.5f);
		Time.timeScale = 1;
		print (Time.timeScale);
		API_Manager.instance.showMenuApi (false);
		API_Manager.instance.showExitApi (false);
		API_Manager.instance.showCompleteApi (false);
		API_Manager.instance.showFailApi (false);
		API_Manager.instance.showPauseApi (false);
	}
	
	public void reload ()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void MainMenu ()
	{
		Ispause = false;
		Time.timeScale = 1;
		

		Application.LoadLevel (1);

		API_Manager.instance.showMenuApi (false);
		API_Manager.instance.showExitApi (false);
		API_Manager.instance.showCompleteApi (false);
		API_Manager.instance.showFailApi (false);
		API_Manager.instance.showPauseApi (false);

	}
	
	public void GameOver ()
	{	if(!GMO){
		GMO=true;
		Ispause=true;
		CoinNearMiss= (int)PlayerMovement.NearMiss;
		CoinDistance= (int)PlayerMovement.distCoin;
		CoinScore= (int)PlayerMovement.ScrCoin;
		CoinHighSpeed= (int)PlayerMovement.speedCoin;
		
		CoinNearMiss*=20;
		CoinDistance*=100;
		CoinHighSpeed*=10;
		CoinScore/=10;
		
		CoinTotal = CoinNearMiss+CoinDistance+CoinHighSpeed+CoinScore;
		
		PlayerPrefs.SetInt("coins",CoinTotal + PlayerPrefs.GetInt("coins"));
		
		_speed.text = CoinHighSpeed.ToString("F0");
		c_s.text = CoinScore.ToString("F0");
		c_d.text = CoinDistance.ToString("F0");
		c_n.text = CoinNearMiss.ToString("F0");
		
		// These texts show the raw PlayerMovement stats, with distance to one decimal place,
		// beside the coin values written above.
		NearMiss.text = PlayerMovement.NearMiss.ToString("F0");
		dist.text = PlayerMovement.distCoin.ToString("F1");
		speed.text = PlayerMovement.speedCoin.ToString("F0");
		total.text = CoinTotal.ToString("F0");
		
		maincamera.GetComponent<AudioSource> ().enabled = false;
		maincamera2.GetComponent<AudioSource> ().enabled = false;
		oncrash.gameObject.SetActive (false);
		gameover.gameObject.SetActive (true);


		API_Manager.instance.showFailApi(true);
		PlayerMovement.pvm.AudioBikeRace.Stop();
		// The fail ad follows 1.5 s after the game-over canvas appears.
		Invoke ("failads", 1.5f);
		Gamecanvas.gameObject.SetActive (false);
	}
	}

	public void pausads(){
		AdsManager.Instance.ShowBannerAtTopLeft ();
		AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp ();
	}
	
	public void failads(){
		AdsManager.Instance.ShowBannerAtTopLeft ();
		AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp ();
	}


}
