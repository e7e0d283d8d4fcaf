/*
 * Runs the main menu. On start it restores the saved car, unlocks level buttons up to the saved
 * progress, reflects the two coin unlocks and shows the coin count. Button handlers switch between
 * the main, garage, mode, level and loading canvases, and each screen change tells AdsManager and
 * API_Manager which banner or panel to show. The chosen mode, patch and car go to PlayerPrefs, and
 * the level goes to a static field. Choosing a level or traffic mode starts Game_Start, which
 * shows loading for 3.5 s and then loads "Stage1", where PlayerMovement reads currentLevel,
 * currentcar, sg and the saved mode.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class StartGame : MonoBehaviour {

	/// <summary>
	/// Static, so it survives the scene load. PlayerMovement uses it as the target in km and to
	/// size the timer. It stays 2 until LevelSelection sets it.
	/// </summary>
	public static int currentLevel=2;

	private int Patch;
	public string Mode;
	public Canvas MainCanvas, CanvasPrefab, GameModes, Loading, Garage;
	public GameObject cargarage;
	public static int currentcar = 0;
	public Color mycolor;
	public GameObject nocoins;
	public GameObject BGMusic;
	public GameObject japanUnlock;
	public GameObject BeachUnlock;
	public Button musicButtonOn;
	public Button musicButtonOff;
	public Button SoundButtonOn;
	public Button SoundButtonOff;
	public GameObject set;
	public Image settingMenu;
	public Image helpImg;
	/// <summary>
	/// setting decides whether Play waits for the settings animation, and seeting_backk turns it
	/// back on.
	/// </summary>
	private bool loadScene, isMusic=true, isSound=true;
	public static bool setting = true;
	public static bool ishelp;
	[SerializeField]
	private int scene;
	[SerializeField]
	private Text loadingText;
	public Text coins;
	public GameObject levelsPanel;
	static int index;
	public GameObject FuelLevel, TimeLevel,quitepanel;
	public GameObject[] cars;
	public GameObject slecetbtn;

	public static StartGame sg;

	public GameObject extraimage;

	public static bool muted = false;

	public GameObject muteButton;
	public GameObject enableButton;
	public AudioListener myListener;

	void Awake()
	{

		// The buttons follow the global listener volume, which Music and Musicof set to exactly 0
		// or 1. Any other volume leaves both buttons as placed in the scene.
		if(AudioListener.volume==1){

			muteButton.SetActive(false);
			enableButton.SetActive(true);

		}
		if(AudioListener.volume==0)

		{
			muteButton.SetActive(true);
			enableButton.SetActive(false);
			print ("Awakemutefalse");
			
		}
	}




	// Use this for initialization
	void Start () {

		sg = this;
		Time.timeScale = 1;
		// The saved car is both the garage's index and the car used in game.
		index = PlayerPrefs.GetInt ("carss");
		currentcar = index;
		cars [currentcar].SetActive (true);
		// Inclusive bound: a saved "levels" of 3 unlocks children 0 to 3, and an unset key still
		// unlocks child 0. After the last level there is no next button, so it stops at the last child.
		for (int i = 0; i <= (PlayerPrefs.GetInt ("levels")) && i < FuelLevel.transform.childCount && i < TimeLevel.transform.childCount; i++) {
			FuelLevel.transform.GetChild (i).GetComponent<Button> ().interactable = true;

			FuelLevel.transform.GetChild (i).GetComponent<Image> ().color = mycolor;

			TimeLevel.transform.GetChild (i).GetComponent<Button> ().interactable = true;

			TimeLevel.transform.GetChild (i).GetComponent<Image> ().color = mycolor;

		}
		nocoins.SetActive (false);
		if (PlayerPrefs.GetInt("unlock") >= 1)
		{ 
			japanUnlock.SetActive(false);
		} else
		{
			japanUnlock.SetActive(true);
		}

		if (PlayerPrefs.GetInt("unlock2") >= 1)
		{ 
			BeachUnlock.SetActive(false);
		} else
		{
			BeachUnlock.SetActive(true);
		}


		coins.text = PlayerPrefs.GetInt ("coins").ToString("F0");

		// After a completed level, the menu opens straight onto the level canvas instead of the
		// main menu.
		if (MenuScript.isLevelComplete) {
			CanvasPrefab.gameObject.SetActive (true);
			AdsManager.Instance.ShowBannerAtBottomRight ();
		} else {
			AdsManager.Instance.ShowBannerAtBottomLeft();
			API_Manager.instance.showMenuApi (true);
			API_Manager.instance.showExitApi (false);
			API_Manager.instance.showCompleteApi (false);
			API_Manager.instance.showFailApi (false);
			API_Manager.instance.showPauseApi (false);
			}
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Quit()
	{
		// The first press from the main menu closes help, slides the settings away and opens the
		// quit panel. A press while the panel is open closes it, and presses on other screens do
		// nothing.
		if(MainCanvas.gameObject.activeSelf && quitepanel.activeSelf==false){
			if (helpImg.gameObject.activeSelf) {
				helpImg.gameObject.SetActive (false);

			}
			if (settingMenu.gameObject.activeSelf) {
				set.GetComponent<Animator> ().SetInteger ("ting", 2);
			}
			quitepanel.SetActive (true);
			setting = false;

			API_Manager.instance.showMenuApi (false);
			API_Manager.instance.showExitApi (true);
			API_Manager.instance.showCompleteApi (false);
			API_Manager.instance.showFailApi (false);
			API_Manager.instance.showPauseApi (false);
			AdsManager.Instance.ShowBannerAtTopLeft ();
			AdsManager.Instance.ShowAppLovin ();
		}
		else if (quitepanel.activeSelf) {
			quitepanel.SetActive (false);
		}
	}
 
	public void Yes()
	{
		Application.Quit ();
	}
	public void No()
	{
		quitepanel.SetActive (false);
		API_Manager.instance.showMenuApi (true);
		API_Manager.instance.showExitApi (false);
		API_Manager.instance.showCompleteApi (false);
		API_Manager.instance.showFailApi (false);
		API_Manager.instance.showPauseApi (false);

		AdsManager.Instance.ShowBannerAtBottomLeft ();
	}


	public void Play(){
		set.GetComponent<Animator> ().SetInteger ("ting", 2);
		// While setting is true, the 1.3 s delay lets the settings animation started above play
		// before the garage opens.
		if (setting) {
			Invoke ("Play_Loading", 1.3f);
		} else {
			Invoke ("Play_Loading", 0);
		}
		}
	void Play_Loading(){
		// Clearing setting means later Play calls open the garage at once, until seeting_backk
		// sets it again.
		setting = false;
		Loading.gameObject.SetActive (false);
		MainCanvas.gameObject.SetActive (false);
		Garage.gameObject.SetActive(true);
		cargarage.SetActive (true);

		API_Manager.instance.showMenuApi (false);
		API_Manager.instance.showExitApi (false);
		API_Manager.instance.showCompleteApi (false);
		API_Manager.instance.showFailApi (false);
		API_Manager.instance.showPauseApi (false);

		AdsManager.Instance.ShowBannerAtTopLeft ();

	}

	public void ModeFuel()
	{
		Invoke ("ModeFuelLoading", 0);



	}
	void ModeFuelLoading(){
		FuelLevel.SetActive (true);
		Loading.gameObject.SetActive (false);
		// The mode is saved in lowercase because PlayerMovement compares against "fuel" and
		// "time".
		Mode = "fuel";
		PlayerPrefs.SetString ("mode", Mode);
		GameModes.gameObject.SetActive(false);
		CanvasPrefab.gameObject.SetActive (true);
		AdsManager.Instance.ShowBannerAtBottomRight ();

	}

	public void ModeTime()
	{
		Invoke ("ModeTimeLoading", 0);


	}
	void ModeTimeLoading(){
		TimeLevel.SetActive (true);
		Loading.gameObject.SetActive (false);
		Mode = "time";
		PlayerPrefs.SetString ("mode", Mode);
		GameModes.gameObject.SetActive(false);
		CanvasPrefab.gameObject.SetActive (true);
		levelsPanel.SetActive (false);
		AdsManager.Instance.ShowBannerAtBottomRight ();

	}

	public void ModeTraffic()
	{
		Mode = "traffic";
		PlayerPrefs.SetString ("mode", Mode);
		GameModes.gameObject.SetActive(false);
		StartCoroutine(Game_Start());
		// Random.Range with int arguments excludes the upper bound, so the saved patch is 0 to 4.
		PlayerPrefs.SetInt ("Patch", UnityEngine.Random.Range (0, 5));
		AdsManager.Instance.ShowBannerAtTopLeft();
		AdsManager.Instance.ShowInterstitial();

	}

	public void PatchSelection(int patchNum)
	{
		Patch = patchNum;
		PlayerPrefs.SetInt ("Patch", Patch);
	}

	public void LevelSelection(int LevelNum){
		// Set before the load so PlayerMovement.Start in the next scene sees the chosen level.
		currentLevel = LevelNum;
		StartCoroutine(Game_Start());
		AdsManager.Instance.ShowBannerAtTopLeft ();
		AdsManager.Instance.ShowInterstitial ();
	}

    IEnumerator Game_Start()
    {
        MainCanvas.gameObject.SetActive(false);
		CanvasPrefab.gameObject.SetActive (false);
		GameModes.gameObject.SetActive(false);
		Loading.gameObject.SetActive(true);
		// WaitForSeconds uses scaled time, which Start set to 1. The loop then yields each frame
		// until the scene has loaded.
		yield return new WaitForSeconds (3.5f);
			AsyncOperation async = Application.LoadLevelAsync ("Stage1");
			while (!async.isDone) {
				yield return null;
			}
		
	}
	public void Rate()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.traffic.racer");
	}

	public void Stageback()
	{

		Invoke ("StageBackLoading", 0);

		


	}
	void StageBackLoading(){
		FuelLevel.SetActive (false);
		TimeLevel.SetActive (false);
		Loading.gameObject.SetActive (false);

		MainCanvas.gameObject.SetActive (false);
		CanvasPrefab.gameObject.SetActive (false);
		GameModes.gameObject.SetActive(true);
		Loading.gameObject.SetActive(false);

		AdsManager.Instance.ShowBannerAtTopLeft ();
		AdsManager.Instance.ShowAppLovin ();

		}

	public void Modeback()
	{
		// Goes back from the mode screen to the garage, hiding all level lists.
		Garage.gameObject.SetActive (true);
		cargarage.SetActive (true);
		CanvasPrefab.gameObject.SetActive (false);
		GameModes.gameObject.SetActive (false);
		FuelLevel.SetActive (false);
		TimeLevel.SetActive (false);

		Loading.gameObject.SetActive (false);


	}
	void ModeBackLoading()
	{
		Loading.gameObject.SetActive(false);
	}

	public void Setting()
	{
		API_Manager.instance.showMenuApi (false);
		extraimage.SetActive (true);

		settingMenu.gameObject.SetActive (true);
		print (set.gameObject.name);
		set.GetComponent<Animator> ().SetInteger ("ting", 1);
		print ("work");
	}

	public void Music()
	{
		// Mutes by zeroing the global volume and disabling the listener. Musicof undoes both and
		// swaps the buttons back.
		muteButton.SetActive(true);
		enableButton.SetActive(false);
		myListener.enabled = false;
		AudioListener.volume=0;
		muted=false;
	}
	public void Musicof()
	{
		muteButton.SetActive(false);
		enableButton.SetActive(true);
		myListener.enabled = true;
		AudioListener.volume=1;
		muted = true;
	}

	public void help(){
		ishelp =! ishelp;
		if (ishelp) {
			helpImg.gameObject.SetActive (true);
		} else {
			helpImg.gameObject.SetActive (false);

		}


	}
	public void JapanUnlock()
	{
		// Spends 10000 coins. Example: 12000 leaves 2000. The coin text is refreshed whether or
		// not the purchase went through.
		if (PlayerPrefs.GetInt ("coins")>=10000) {
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 10000);
			PlayerPrefs.SetInt("unlock", 1);
			japanUnlock.SetActive (false);
		} 
		else
		{
			nocoins.SetActive (true);
		}

		coins.text = PlayerPrefs.GetInt ("coins").ToString("F0");
	}

	public void BeachUnlockbtn()
	{
		// Same flow as JapanUnlock at a cost of 50000, saved under "unlock2".
		if (PlayerPrefs.GetInt ("coins")>=50000) {
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 50000);
			PlayerPrefs.SetInt("unlock2", 1);
			BeachUnlock.SetActive (false);
		} 
		else
		{
			nocoins.SetActive (true);
		}
		coins.text = PlayerPrefs.GetInt ("coins").ToString("F0");
	}


	public void close()
	{
		nocoins.SetActive (false);
	}

	public void GameLink(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.sky.racing");
	}

	public void butons_strng(string name){
		// Stepping wraps in both directions, so with 3 cars "next" goes from 2 to 0 and "pervs"
		// from 0 to 2. The shown car becomes the saved choice only when its "carss" + index flag
		// is 1.
		if (name == "next") {
			cars [index].SetActive (false);
			index++;

			if (index > (cars.Length -1)) {
				index = 0;
			}
			cars [index].SetActive (true);
			if (PlayerPrefs.GetInt ("carss"+index)==1) {
				slecetbtn.SetActive (true);
				PlayerPrefs.SetInt("carss",index);
			}
		} else if(name == "pervs"){
			cars [index].SetActive (false);
			index--;
			if (index < 0) {
				index = cars.Length-1;
			}
			cars [index].SetActive (true);
			if (PlayerPrefs.GetInt ("carss"+index)==1) {
				slecetbtn.SetActive (true);
				PlayerPrefs.SetInt("carss",index);
			}
		} else if(name == "select") {
			// Selecting copies the browsed index into currentcar. PlayerMovement.Awake later
			// treats 0 as model 0 and any other value as model 1.
			currentcar = index;
			GameModes.gameObject.SetActive(true);
			Garage.gameObject.SetActive (true);
			cargarage.SetActive (false);

			print(index);
			AdsManager.Instance.ShowBannerAtTopLeft();
			AdsManager.Instance.ShowInterstitial();

		}
	}
	public void backk(){
		// Returns from the garage to the main menu and restores the menu's panels and banner.
		MainCanvas.gameObject.SetActive(true);
		cargarage.SetActive (false);
		Garage.gameObject.SetActive(false);
		print ("check");

		API_Manager.instance.showMenuApi (true);
		API_Manager.instance.showExitApi (false);
		API_Manager.instance.showCompleteApi (false);
		API_Manager.instance.showFailApi (false);
		API_Manager.instance.showPauseApi (false);

		
		
		AdsManager.Instance.ShowBannerAtBottomLeft();


	}

	public void seeting_backk(){
		set.SetActive (false);
		API_Manager.instance.showMenuApi (true);

		extraimage.SetActive (false);

		// Resetting setting makes the next Play wait again for the settings animation.
		setting = true;
	}
}
